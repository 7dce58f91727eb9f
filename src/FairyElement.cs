/*
 * An ObjectSequence that also records whether it has been collected.
 */
using EduUtils.Visual;

public class FairyElement : ObjectSequence
{
    public bool collected;
}
