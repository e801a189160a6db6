using UnityEngine;

/// <summary>
/// Script used in conjunction with InvEquipment. This script represents a node where it's possible
/// to attach something, such as a weapon or a piece of armor. Many such object can be present on
/// a single character, so that when they equip something, it changes their models or materials.
/// This is how such things as quest or turn-in indicators can be attached.
/// See the "Attachment Points" example on how to make use of these.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;
	
	GameObject mPrefab;
	GameObject mChild;
	
	/// <summary>
	/// Create the appropriate game object to match the attachment prefab.
	/// </summary>
	
	public GameObject Attach (GameObject prefab)
	{
		// Passing the current prefab again keeps the existing child instead of creating a new one.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// The old child is destroyed before the new one is made; passing null just clears the
			// point.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform pt = transform;
				
				mChild = Instantiate(mPrefab, pt.position, pt.rotation) as GameObject;
				
				Transform ct = mChild.transform;
				ct.parent = pt;

				// Resetting after parenting places the child exactly on the point at unit scale,
				// whatever the parent's transform.
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		
		return mChild;
	}
}
