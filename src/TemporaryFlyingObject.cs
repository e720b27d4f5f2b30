using UnityEngine;
using System.Collections;

//
// This is a really cheap script for detaching an object and flinging it at a receiver
//
public class TemporaryFlyingObject : MonoBehaviour
{
    public delegate void ThingToDo();

	private Transform MyTransform;

	void Awake()
	{
		MyTransform = this.transform;
	}

    //just an automated way of deleting the temporary materials and meshes
	void OnDestroy()
	{	
		MeshFilter mf = GetComponent<MeshFilter>();
		if (mf != null)
		{
			Destroy(mf.sharedMesh);
		}
		Renderer rend = GetComponent<Renderer>();
		if (rend != null)
		{
			for (int i = 0; i < rend.materials.Length; i++)
			{
				Destroy(rend.materials[i]);
			}
		}
	}

	
	/// <summary>
	/// Builds a visual copy at the source's position and parents it under goal, so it follows goal
	/// and is destroyed with it. zeroZ puts it at goal's local depth 0.
	/// </summary>
	private static TemporaryFlyingObject MakeCopy(Transform copy, Transform goal, bool zeroZ = false)
	{
		//make the temporary material and mesh that we'll fling out
		GameObject go = new GameObject("tempcopy");
        go.transform.position = copy.position; //important so the copy isn't fucked up when it resets its position on awake
        CSTransform.MakeVisualCopy(go.transform, copy, HideFlags.None);
        go.transform.parent = goal;

        if (zeroZ) 
        {
        	CSTransform.SetLocalZ (go.transform, 0);
        }

        // The copy destroys itself when its flight ends, and OnDestroy then frees its mesh and
        // materials.
        return go.AddComponent<TemporaryFlyingObject>();
	}

	//flying a copied object to another spot
	//you might want to increase the y of the goal before this is invoked
    public static void ArcCopyToTrash(Transform copy, Transform goal, float flyTime, float heightOffset = 2f, ThingToDo ThingToDoNext = null, bool zeroZ = false)
    {
        TemporaryFlyingObject self = MakeCopy(copy, goal, zeroZ);
        // The coroutine runs on the copy, so it stops when the copy is destroyed.
        self.StartCoroutine(self.ArcThenDelete(goal, flyTime, heightOffset, ThingToDoNext));
    }
    private IEnumerator ArcThenDelete(Transform goal, float flyTime, float heightOffset, ThingToDo ThingToDoNext)
	{
        Vector3 startPos = MyTransform.position;
        // The control point is the midpoint raised by heightOffset. Example: start (0,0), goal
        // (4,0) and offset 2 give control (2,2), so the arc peaks at y = 1 at t = 0.5.
        Vector3 controlPos = (startPos + goal.position) * 0.5f;

        Vector3 startSize = MyTransform.localScale;
        // The copy ends at 10% of its starting scale.
        Vector3 endSize = startSize * 0.1f;

        controlPos.y = controlPos.y + heightOffset;

        float lerpTime = 0;
            // If flyTime is zero or less, the loop never runs and the copy is destroyed at once.
            while (lerpTime < flyTime)
        {
        	lerpTime += Time.deltaTime;
        	// Clamping makes the last frame land exactly at t = 1.
        	lerpTime = Mathf.Min(lerpTime, flyTime);
        	float t = lerpTime / flyTime;

            // Only x and y follow the curve, so z keeps its value from MakeCopy. goal.position is
            // read every frame, so a moving goal is still reached.
            CSTransform.SetX(MyTransform, BezierPos(startPos, controlPos, goal.position, t).x);
            CSTransform.SetY(MyTransform, BezierPos(startPos, controlPos, goal.position, t).y);

	    	// Scale follows an eased curve while position follows plain t.
	    	var smoothedT = Cubic.EaseIn(lerpTime, 0f, 1f, flyTime);

            MyTransform.localScale = Vector3.Lerp(startSize, endSize, (float)smoothedT);

            yield return null;
        }

        Destroy(gameObject);

        if (ThingToDoNext != null)
        {
            ThingToDoNext();
        }
    }


    public static void CubicCopyToTrash(Transform copy, Transform goal, float flyTime, ThingToDo ThingToDoNext = null)
    {
        TemporaryFlyingObject self = MakeCopy(copy, goal);
        self.StartCoroutine(self.CubicThenDelete(goal, flyTime, ThingToDoNext));
    }
    private IEnumerator CubicThenDelete(Transform goal, float flyTime, ThingToDo ThingToDoNext)
    {
        Vector3 startPos = MyTransform.position;

        Vector3 startSize = MyTransform.localScale;
        Vector3 endSize = startSize * 0.1f;

        float lerpTime = 0f;
        while (lerpTime < flyTime)
        {
            lerpTime += Time.deltaTime;
            lerpTime = Mathf.Min(lerpTime, flyTime);

            var smoothedT = (float)Cubic.EaseIn(lerpTime, 0f, 1f, flyTime);

            MyTransform.localScale = Vector3.Lerp(startSize, endSize, smoothedT);
            MyTransform.position = Vector3.Lerp(startPos, goal.position, smoothedT);

            yield return null;
        }

        // Destroy only takes effect at the end of the frame, so the callback below still runs.
        Destroy(gameObject);

        //if this is called before destroy, then it doesn't seem to trigger for home items for some reason.
        if (ThingToDoNext != null)
        {
            ThingToDoNext();
        }
    }

    /// <summary>
    /// Quadratic Bezier: (1-t)²·start + 2t(1-t)·control + t²·end. t = 0 gives start and t = 1 gives
    /// end.
    /// </summary>
    public static Vector3 BezierPos(Vector3 startPos, Vector3 controlPos, Vector3 endPos, float t)
    {
            Vector3 pos;
            pos.x = (1f - t) * (1f - t) * startPos.x + 2f * t * (1 - t) * controlPos.x + t * t * endPos.x;
            pos.y = (1f - t) * (1f - t) * startPos.y + 2f * t * (1 - t) * controlPos.y + t * t * endPos.y;
            pos.z = (1f - t) * (1f - t) * startPos.z + 2f * t * (1 - t) * controlPos.z + t * t * endPos.z;
            return pos;
    }
    public static float BezierSingle(float start, float control, float end, float t)
    {
        return (1f - t) * (1f - t) * start + 2f * t * (1f - t) * control + t * t * end;
    }

    //getting bezier length, not precise, but fast
    public static float BezierLength(Vector3 startPos, Vector3 controlPos, Vector3 endPos)
    {
        // Grab the coordinates of P to make the code simpler
        float ax = startPos.x - 2 * controlPos.x + endPos.x;
        // Closed-form arc length in the XY plane only; z is ignored.
        float ay = startPos.y - 2 * controlPos.y + endPos.y;
        float bx = 2 * controlPos.x - 2 * startPos.x;
        float by = 2 * controlPos.y - 2 * startPos.y;

        // Compute the necessary derivatives
        float A = 4 * (ax * ax + ay * ay);
        float B = 4 * (ax * bx + ay * by);
        float C = bx * bx + by * by;
        // A straight curve (control point midway) has constant speed sqrt(C).
        if (A == 0) return Mathf.Sqrt(C);

        // improve the arc length calculation for numerical accuracy
        float Sabc = 2 * Mathf.Sqrt(A + B + C);
        float sqrtA = Mathf.Sqrt(A);
        float A32 = 2 * A * sqrtA;
        float C2 = 2 * Mathf.Sqrt(C);
        float BA = B / sqrtA;


        // Shortcut trick to calculate the length
        return (A32 * Sabc + sqrtA * B * (Sabc - C2) + (4 * C * A - B * B) * Mathf.Log((2 * sqrtA + BA + Sabc) / (BA + C2))) / (4 * A32);
    }


    /// <summary>
    /// Sums straight chords between samples, so the result never exceeds the true length and gets
    /// closer as segments grow. With segments = 0 the loop is skipped and the result is 0.
    /// </summary>
    public static float ApproxBezierLength(Vector3 startPos, Vector3 controlPos, Vector3 endPos, int segments)
    {
        float length = 0;
        float dT = 1f / segments;
        float t = dT;

        //caching
        Vector3 lastBez = startPos;
        for (int i = 0; i < segments; i++)
        {
            //calculating how far we've gone
            Vector3 newBez = BezierPos(startPos, controlPos, endPos, t);
            length += Vector3.Distance(newBez, lastBez);

            lastBez = newBez;
            t += dT;
        }

        return length;
    }



}
