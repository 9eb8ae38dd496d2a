/*
 * Holds one question set; the game pairs each box with the item at the same index.
 */
using EduUtils.Visual;
using UnityEngine;

public class CheckGoodBetweenTwoSet : MonoBehaviour{
	
	public ObjectSequence text;
	
	/// <summary>
	/// A box click is correct when this item's current child name matches the text's current child
	/// name.
	/// </summary>
	public ObjectSequence[] items;
	
	public GameObject[] boxes;
	
	
}
