using UnityEngine;

/**
 * Used in the CountSilabesGenericGame to define the number of silabes per object
 ***/ 

public class NumberOfSilabes : MonoBehaviour
{
	// the number of silabes, defaults to 1
	public int numberOfSilabes = 1;
}
