/*
 * Exposes each S_Letter found on this object or its children.
 */
using EduUtils.Visual;
using UnityEngine;

public class S_ElementsGroup : ObjectSequence
{
    public S_Letter[] ElementGroupLetters { get { return GetComponentsInChildren<S_Letter>(); } }
}
