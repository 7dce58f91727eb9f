/*
 * Exposes the sequence's current child index as a property whose setter calls
 * setCurrentChildIndex.
 */
using EduUtils.Visual;

public class I_ArrowSequence : ObjectSequence
{
    public int _currentChildIndex 
    {
        get 
        {
            return CurrentChildIndex;
        }
    
    set
        {
            setCurrentChildIndex(value);
        }
    }
}
