/*
 * A serializable row of ObjectSequence items, built on the generic row class.
 */
using EduUtils.Common;

namespace EduUtils.Visual {
    [System.Serializable]
    public class MultiDimensionalSpriteArray : MultiDimensionalArray<ObjectSequence> {
        public MultiDimensionalSpriteArray(int size) : base(size) { }
    } 
}
