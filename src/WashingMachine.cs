using UnityEngine;
using System.Collections;

//altered so the container closes up tandamentally with animationtime
public class WashingMachine : ComponentContainer
{
	protected internal TouchInputParser TouchParser;
	public TappableObject Tappable;
	
	private float startY;
	private Vector3 startScale;

	public Container Contents;
    public float closeOffset;
    public float closeTime;
    public float closeScale;

	private Vector3 startPos;
	private float startAng;

	public Transform ShakeTransform;
	private float shakeInterval = 0.05f;
	private bool busy;

    /// <summary>
    /// busy covers the close and open movement. shaking only starts after closing ends.
    /// </summary>
    private bool shaking; //state after the closing animation
	private float shakeTime;
	private Vector3 goalPos;
	private float goalAng;

	protected override void OnEnable ()
	{
		base.OnEnable();

		BehaviourUpdater.UpdateBehaviours.Add(this);

		LifeSerialization.GoingToSaveWorld += OnWillSaveWorld;

		// A TouchInputParser on the same object is required, and it is fetched again on every
		// enable.
		TouchParser = GetComponent<TouchInputParser>();
		TouchParser.OnRelease += OnRelease;
		
		Tappable.OnEnable(TouchParser);
	}
	
	protected override void OnDisable ()
	{
		base.OnDisable();
		
		BehaviourUpdater.UpdateBehaviours.Remove(this);

		LifeSerialization.GoingToSaveWorld -= OnWillSaveWorld;
			
		TouchParser.OnRelease -= OnRelease;

		Tappable.OnDisable();
	}
    
	protected override void Awake ()
	{
		MyComponents.Add(Tappable);
		base.Awake();
	}

	protected override void Start ()
	{
		base.Start();

		startY = Contents.transform.localPosition.y;
		startScale = Contents.transform.localScale;

		startPos = ShakeTransform.localPosition;
        startAng = ShakeTransform.localEulerAngles.z;

        if (Tappable.IsEnabled)
		{
			Tappable.Start();
		}
	}
	
	private void OnWillSaveWorld()
	{
		// Running moves are stopped first, so they cannot move the pose again after it is reset.
		StopCountedCoroutines();

		// The saved world always gets the machine open, unshaken and with its contents active.
		if (busy || shaking)
		{
			//reset shake
			CSTransform.SetLocalY(Contents.transform, startY); 
			Contents.transform.localScale = startScale;
			ShakeTransform.localPosition = startPos;
        	CSTransform.SetLocalEulerAngleZ(ShakeTransform, startAng);
			Contents.SetEnabled(true);
		}

		if (Tappable.State == TappableObject.StateEnum.On)
		{
			Tappable.SwitchState(false);
			Contents.gameObject.SetActive(true);
			Contents.SetEnabled(true);
		}

		// Both flags are cleared so the next release is accepted.
		busy = false;
		shaking = false;
	}

	//moves container DOWN, disables the contents, and starts the shakin
	IEnumerator IETurnOn()
	{
		Contents.SetEnabled(false);
		Tappable.SwitchState(false); //tappable is enabled in order to listen for input

		// Removal particles are only used when something is inside.
		Contents.UseOnRemoveParticles = Contents.HasContent ? Container.EnabledState.On : Container.EnabledState.Off;

		if (Contents.lock_ContentReceivingParticles)
		{
			Contents.ContentReceivingParticles = Contents.GetContent();
		}
		else
		{
			Contents.lock_ContentReceivingParticles = true;
		}

        //don't contunie until we close the machine
		yield return StartCountedCoroutine(MoveContents(closeTime, false));

        //this part might be in the details the design doesn't want
		shaking = true;

		// Contents are hidden only after the close finishes.
		Contents.gameObject.SetActive(false);
	}

	IEnumerator IETurnOff()
	{
		// Cleared first so ManagedUpdate stops moving ShakeTransform before its pose is reset.
		shaking = false; //blank shakes

		//reset the shake, and move the tappable so that the player can't press off (though the design isn't against this, I think)
		ShakeTransform.localPosition = startPos;
		CSTransform.SetLocalEulerAngleZ(ShakeTransform, startAng);

		Tappable.SwitchState(false);

		// Contents are shown before they move back up.
		Contents.gameObject.SetActive(true);
		yield return StartCountedCoroutine(MoveContents(closeTime, true));

		//after moving the contents up, then re-initate the content managment
		Contents.SetEnabled(true);
	}
	
	//moves things back with a cubic ease curve
	//moveBack specifies whether to put it to its original position/size, or the "open up" position
    private IEnumerator MoveContents(float lerpTime, bool moveBack)
    {
        float currentLerpTime = 0;

        // The move starts from the current pose, so an interrupted move continues without a jump.
        var startLerpY = Contents.transform.localPosition.y;
        var startLerpScale = Contents.transform.localScale;

        float moveToY = startY;
        Vector3 toScale = startScale;
        if (!moveBack)
        {
        	moveToY = closeOffset;
        	toScale = Vector3.one * closeScale;
        }
		
        // If lerpTime is zero or less, the pose is left unchanged and only busy is cleared.
        while (currentLerpTime < lerpTime)
        {
            currentLerpTime += Time.deltaTime;
            if (currentLerpTime > lerpTime)
            {
                currentLerpTime = lerpTime;
            }

            var smoothedT = Cubic.EaseIn(currentLerpTime, 0, 1f, lerpTime);

            CSTransform.SetLocalY(Contents.transform, Mathf.Lerp(startLerpY, moveToY, (float)smoothedT));
            Contents.transform.localScale = Vector3.Lerp(startLerpScale, toScale, (float)smoothedT);

            yield return null;
        }

        // New releases are accepted only once the move has finished.
        busy = false;
    }

    private void SetNewGoals()
	{
		// The goal lies within 0.05 of the rest position, with an angle within ±2.5 degrees.
		goalPos = startPos + (Vector3)Random.insideUnitCircle * 0.05f;
        goalAng = startAng + Random.Range(-2.5f, 2.5f);
	}

    public override void ManagedUpdate()
    {
        base.ManagedUpdate();

		Tappable.Update(Time.deltaTime);

		if (shaking)
		{
			shakeTime += Time.deltaTime;
			// A long frame catches up here. Example: deltaTime 0.12 with interval 0.05 picks two
			// goals, leaves 0.02, and gives t = 0.4.
			while (shakeTime >= shakeInterval)
			{
				shakeTime -= shakeInterval;
				SetNewGoals();
			}

			var t = Mathf.Min(shakeTime / shakeInterval, 1f);
			// Each step swings out from the rest pose, not from the previous goal, so the shake
			// never drifts.
			var pos = Vector3.Lerp(startPos, goalPos, t);
			var ang = Mathf.Lerp(startAng, goalAng, t);

	        CSTransform.SetLocalX(ShakeTransform, pos.x);
	        CSTransform.SetLocalY(ShakeTransform, pos.y);

            CSTransform.SetLocalEulerAngleZ(ShakeTransform, ang);
		}
    }

	//if we drop into this, IETurnOn() starts and the machine closes up and starts shaking - basically, just reset the machine
	private void OnRelease(TouchParserManager.VTouch touch, bool insidetoucharea)
	{
		// Releases are ignored while the machine is moving.
		if (busy)
		{
			return;
		}

		busy = true;

		if (Tappable.State == TappableObject.StateEnum.Off)
		{
			StartCountedCoroutine(IETurnOn());
		}
		else if (Tappable.State == TappableObject.StateEnum.On)
		{
			StartCountedCoroutine(IETurnOff());
		}
	}
}
