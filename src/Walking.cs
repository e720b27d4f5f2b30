/*
 * Moves a transform horizontally toward a destination, bobbing it in steps and tilting it left and
 * right, and eases its Z rotation toward the current tilt target. Update does nothing until
 * Activated is set, and it walks only while IsWalking is true. Coming within 0.2 of the
 * destination's X settles Y, stops the walk sounds and clears IsWalking. Start must run first,
 * because start-screen swimming mode reads the owner's bob time; in that mode a sine sway replaces
 * the tilt.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class Walking : TelvelixComponent
{
    [NonSerialized]
    public bool Activated = false;

    [NonSerialized]
    public float WalkSpeed = 7.5f;
    [NonSerialized]
    public float WalkStepLengthMax = 0.16f;
    [NonSerialized]
    public float WalkStepLengthMin = 0.14f;

    private float walkTimer = 0f;
    /// <summary>
    /// Starts at zero, so the first UpdateWalk with a positive delta begins a new step at once.
    /// </summary>
    private float currentWalkStepLength = 0;
    /// <summary>
    /// The sign flips on every step, so the tilt target alternates between −3 and +3 degrees,
    /// starting at −3 (stored as 357).
    /// </summary>
    private float currentWalkAngle = 3f;

    [NonSerialized]
    public float WalkSpeedModifier = 1f;
    [NonSerialized]
    public bool IsWalking = false;

    [NonSerialized]
    public Transform TransformToRotate;
    /// <summary>
    /// Target and direction from the previous rotating frame, kept to detect an overshoot.
    /// </summary>
    private Quaternion lastRotateTo;
    private float lastDir;
    private Quaternion rotateTo;
    private PlaysetObject owner;

    private float floatRotationOffset;

    // Start Screen
    [NonSerialized]
    public bool IsStartScreenSwimming = false;
    private Vector2 destination;

    public void Start(PlaysetObject owner)
    {
        this.owner = owner;

        // Random phase between 1 and 5 for the swimming sway, so separate instances do not sway in
        // step.
        floatRotationOffset = UnityEngine.Random.Range(1f, 5f);
    }

    public void Update(float deltaTime)
    {
        if (!Activated)
        {
            return;
        }

        if (MyTransform == null)
        {
            return;
        }

        if (ResourcePackageGeneral.Instance == null)
        {
            return;
        }

        if (TransformToRotate == null)
        {
            TransformToRotate = MyTransform;
        }

        if (IsWalking)
        {
            Vector3 localPos = TransformToRotate.localPosition;
            // Arrival checks X only, within 0.2. X stays where walking stopped, while Y is snapped
            // to remove the bob.
            float distX = System.Math.Abs(localPos.x - destination.x);
            if (distX > 0.2f)
            {
                UpdateWalk(deltaTime);
            }
            else
            {
                CSTransform.SetLocalY(TransformToRotate, destination.y);

                AudioParams audioParams = AudioHelper.GetParametersForClip(ResourcePackageGeneral.Instance.Sfx_CharacterWalkFast,
                                                                           TransformToRotate);
                if (audioParams)
                    AudioManager.Stop(audioParams);

                audioParams = AudioHelper.GetParametersForClip(ResourcePackageGeneral.Instance.Sfx_CharacterWalkSlow,
                                                                           TransformToRotate);
                if (audioParams)
                    AudioManager.Stop(audioParams);
                rotateTo.eulerAngles = Vector3.zero;

                IsWalking = false;
            }
        }

        Quaternion currentRotation = TransformToRotate.rotation;
        if (!IsStartScreenSwimming)
        {
            if (currentRotation.eulerAngles.z != rotateTo.eulerAngles.z)
            {
                float diff = rotateTo.eulerAngles.z - currentRotation.eulerAngles.z;

                if (Mathf.Abs(diff) < 2f)
                {
                    TransformToRotate.rotation = rotateTo;
                }
                else
                {
                    float dirX = 1f;
                    // Euler angles read between 0 and 360, so these branches pick the shorter
                    // turn: target 357 with current 3 gives 354, which becomes a 6-degree negative
                    // turn; target 3 with current 357 gives −354, which becomes a 6-degree
                    // positive turn.
                    if (diff > 180f)
                    {
                        diff = 360 - diff;
                        dirX = -1f;
                    }
                    else if(diff < 0 && Mathf.Abs(diff) < 180f)
                    {
                        dirX = -1f;
                    }
                    else if (diff < 0 && Mathf.Abs(diff) >= 180f)
                    {
                        dirX = 1f;
                        diff = 360 + diff;
                    }

                    // The turn per frame is proportional to the remaining angle, with frame time
                    // capped at 0.1: a 6-degree gap at 0.016 s turns 0.96 degrees.
                    Vector3 delta = new Vector3(0, 0, dirX) * Math.Min(0.1f, Time.deltaTime) * Mathf.Abs(diff) * 10;

                    // An unchanged target with a flipped direction means the last step overshot,
                    // so the rotation snaps to the target instead of oscillating.
                    if (Mathf.Abs(lastRotateTo.eulerAngles.z - rotateTo.eulerAngles.z) < 0.1f && dirX != lastDir)
                    {
                        TransformToRotate.rotation = rotateTo;
                    }
                    else
                    {
                        TransformToRotate.eulerAngles = TransformToRotate.eulerAngles + delta;
                    }
                    lastRotateTo = rotateTo;
                    lastDir = dirX;
                }
            }
        }
        else
        {
            // Swimming sway sets the Z angle directly, from a sine of the time since the owner's
            // bob time, scaled by the owner's multiplier.
            float t = Time.time - owner.BobTime;
            float sin = Mathf.Sin(t + floatRotationOffset);
            Vector3 localAngle = TransformToRotate.localEulerAngles;
            localAngle.z = sin * owner.FloatRotationMultiplier;
            TransformToRotate.localEulerAngles = localAngle;
        }
    }

    private void UpdateWalk(float deltaTime)
    {
        walkTimer += deltaTime;

        float offsetY = UnityEngine.Random.Range(0.25f, 0.3f);
        if (walkTimer > currentWalkStepLength)
        {
            walkTimer = 0f;

            currentWalkStepLength = UnityEngine.Random.Range(WalkStepLengthMin, WalkStepLengthMax);
            UpdateWalkRotation();
        }

        // Progress runs 0 to 1 through the step, and |sin(π·n)| peaks mid-step: at 0.075 s into a
        // 0.15 s step, Y rises by 0.25 to 0.3 times WalkSpeedModifier.
        float normalizedTime = walkTimer / currentWalkStepLength;

        Vector3 localPos = TransformToRotate.localPosition;
        float deltaX = (destination.x > TransformToRotate.localPosition.x) ? 1 : -1;
        {
            // Movement uses Time.deltaTime while the step timer uses the argument; the two checks
            // below keep X from passing the destination.
            localPos.x += deltaX * Time.deltaTime * WalkSpeed * WalkSpeedModifier;
            if (deltaX > 0 && localPos.x > destination.x)
            {
                localPos.x = destination.x;
            }

            if (deltaX < 0 && localPos.x < destination.x)
            {
                localPos.x = destination.x;
            }

            CSTransform.SetLocalX(TransformToRotate, localPos.x);

            if (!IsStartScreenSwimming)
            {
                localPos.y = destination.y + offsetY * WalkSpeedModifier * Mathf.Abs(Mathf.Sin(normalizedTime * (float)Math.PI));
                CSTransform.SetLocalY(TransformToRotate, localPos.y);
            }
        }
    }

    private void UpdateWalkRotation()
    {
        if (IsStartScreenSwimming)
        {
            return;
        }

        currentWalkAngle *= -1;

        float eulerZ = currentWalkAngle;

        if (eulerZ < 0)
        {
            eulerZ = 360 + eulerZ;
        }

        rotateTo = Quaternion.identity;
        rotateTo.eulerAngles = new Vector3(0f, 0f, eulerZ);
    }

    public void SetDestination(Vector3 position)
    {
        destination = position;
    }
}
