/*
 * Raises OnCrateClickDelegate with this crate on a mouse click, unless the crate is disabled or
 * any jar held by the JarFruitManager singleton is mid-transition. Listeners compare the crate's
 * current child index with the asked jar's.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class ClickableCrate : ObjectSequence {
    public bool isBlocked;

    public Vector3 jumpValue;
    public float jumpPower;
    public Ease jumpType = Ease.Linear;
    public float duration;
    public Tween jumpTween;

    public bool isDisabled;

    public int CrateFruitIndex {
        get {
            return CurrentChildIndex;
        }
    }

    /// <summary>
    /// Every read scans all jars, so clicks are ignored during any jar's dissolve animation. It
    /// needs JarFruitManager.Instance to be set.
    /// </summary>
    public bool Interactable {
        get { 
            
            foreach (var jar in JarFruitManager.Instance.jarSequences) {
                if (jar.inTransition) 
                    return false;
            }

            return true; 
        }
        set { }
    }

    public event UnityAction<ClickableCrate> OnCrateClickDelegate;
    public void Start() {
        gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += OnCrateClick;
    }

    void OnCrateClick(ObjectSequence target, EduUtils.Events.MouseEventType type) {
        if (type == EduUtils.Events.MouseEventType.CLICK) {

            if (!Interactable || isDisabled) 
                return;

            OnCrateClickDelegate?.Invoke(this);
        }
    }
}
