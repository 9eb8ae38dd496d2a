/*
 * Gives the generic multidimensional array a closed, serializable AudioClip type; the constructor
 * only forwards the size.
 */
using EduUtils.Common;
using UnityEngine;

namespace EduUtils.Visual {
    [System.Serializable]
    public class MultiDimensionalAudioClipArray : MultiDimensionalArray<AudioClip> {
        public MultiDimensionalAudioClipArray(int size) : base(size) { }
    } 
}
