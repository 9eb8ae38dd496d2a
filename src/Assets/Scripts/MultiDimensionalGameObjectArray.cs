/*
 * A GameObject row of MultiDimensionalArray, given its own non-generic serializable type.
 */
using EduUtils.Common;
using UnityEngine;

namespace EduUtils.Visual {
    [System.Serializable]
    public class MultiDimensionalGameObjectArray : MultiDimensionalArray<GameObject> {
        public MultiDimensionalGameObjectArray(int size) : base(size) { }
    } 
}
