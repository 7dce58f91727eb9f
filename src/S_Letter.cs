/*
 * Holds the letter string that a visual element stands for.
 */
using UnityEngine;
public class S_Letter : MonoBehaviour
{
    public string _atachedLetter;

    public string AtachedLetter { get { return _atachedLetter; } private set { _atachedLetter = value; } }
}
