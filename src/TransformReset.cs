/*
 * Stores a transform's world position and rotation on SetSavePoint and writes them back on
 * ResetToSavePoint.
 */
using UnityEngine;

public class TransformSavePoint
{
	public TransformSavePoint(Vector3 p, Quaternion r)
	{
		position = p; rotation = r;
	}
	public void Clear()
	{
		position = Vector3.zero; rotation = Quaternion.identity;
	}
	public Vector3 position;
	public Quaternion rotation;
}

public class TransformReset : BaseReset
{
	public Transform obj;
	/// <summary>
	/// Replaced with a new instance on every save, and ResetToSavePoint needs at least one save
	/// before it.
	/// </summary>
	TransformSavePoint savePoint;

	void Start()
	{
		// Falls back to this object's own Transform.
		if (obj == null)
		{ obj = GetComponent<Transform>(); }
	}
	public override void SetSavePoint()
	{
		savePoint = new TransformSavePoint(obj.position, obj.rotation);
	}

	public override void ResetToSavePoint()
	{
		obj.position = savePoint.position;
		obj.rotation = savePoint.rotation;
	}
}
