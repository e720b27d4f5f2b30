using UnityEngine;

/// <summary>
/// Sets one axis of a transform's position or rotation, keeping the others.
/// </summary>
public static class CSTransform
{
	public static void SetX(this Transform t, float x)
	{
		var p = t.position;
		p.x = x;
		t.position = p;
	}

	public static void SetY(this Transform t, float y)
	{
		var p = t.position;
		p.y = y;
		t.position = p;
	}

	public static void SetLocalX(this Transform t, float x)
	{
		var p = t.localPosition;
		p.x = x;
		t.localPosition = p;
	}

	public static void SetLocalY(this Transform t, float y)
	{
		var p = t.localPosition;
		p.y = y;
		t.localPosition = p;
	}

	public static void SetLocalZ(this Transform t, float z)
	{
		var p = t.localPosition;
		p.z = z;
		t.localPosition = p;
	}

	/// <summary>
	/// Gives target a look of its own like source's: copies of its mesh and materials, its
	/// rotation and its scale.
	/// </summary>
	public static void MakeVisualCopy(Transform target, Transform source, HideFlags hideFlags)
	{
		var sourceFilter = source.GetComponentInChildren<MeshFilter>();
		if (sourceFilter != null && sourceFilter.sharedMesh != null)
		{
			var mesh = Object.Instantiate(sourceFilter.sharedMesh);
			mesh.hideFlags = hideFlags;
			target.gameObject.AddComponent<MeshFilter>().sharedMesh = mesh;
		}
		var sourceRenderer = source.GetComponentInChildren<Renderer>();
		if (sourceRenderer != null)
		{
			var materials = new Material[sourceRenderer.materials.Length];
			for (int i = 0; i < materials.Length; i++)
			{
				materials[i] = Object.Instantiate(sourceRenderer.materials[i]);
				materials[i].hideFlags = hideFlags;
			}
			target.gameObject.AddComponent<Renderer>().materials = materials;
		}
		target.rotation = source.rotation;
		target.localScale = source.lossyScale;
	}

	public static void SetLocalEulerAngleZ(this Transform t, float z)
	{
		var e = t.localEulerAngles;
		e.z = z;
		t.localEulerAngles = e;
	}
}
