/*
 * A clickable crate whose door tweens open or shut about the z axis and which shows one letter
 * from a fixed five-letter list. Start attaches a mouse listener. A click while Interactable
 * toggles the door and then raises OnCrateClickAction with the crate and 1 for open or 0 for
 * closed, so listeners see the state after the toggle. AssignLetter keeps the visible sequence
 * child and CrateLetter in step by using one index for both.
 */
using System;
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;
//S-Crate
public class S_Crate : MonoBehaviour {
    [Header("References")]
    public Transform _atachedDoor;
    public ObjectSequence atachedSequence;

    [Header("Settings")]
    public bool isOpen;

    public float _rotation;
    public float _duration;
    public Ease openType = Ease.Linear;

    public string CrateLetter { get; private set; }

    //Getters
    public GameObject[] AtachedSequenceArray {
        get {
            return atachedSequence.children;
        }
    }

    public string[] CrateLettersArray {
        get {
            // A new array is built on each read, so a caller that shuffles the result does not
            // change what the crate reports. Index 4 is "s".
            return new string[] { "m", "l", "t", "a", "s" };
        }
    }

    //Set by manager =========
    public int CrateIndex { get; set; }
    public bool Interactable { get; set; }
    //Events ==========
    public event Action<S_Crate, int> OnCrateClickAction;
    // Start is called before the first frame update
    void Start() {
        gameObject.AddComponent<MouseEventSystem>().MouseEvent += OnCrateClick;
    }


    ///METHODS
    private void OnCrateClick(GameObject target, MouseEventType type) {
        if (type == MouseEventType.CLICK) {
            if (Interactable) {
                if (isOpen) {
                    CloseAtachedDoor();
                }
                else {
                    OpenAtachedDoor();
                }

                // Raised after the toggle, so a value of 1 means the door was just opened by this
                // click.
                OnCrateClickAction?.Invoke(this, isOpen ? 1 : 0);
                
                
            }
        }
    }

    public void OpenAtachedDoor() {
        _atachedDoor.DORotate(new Vector3(0, 0, _rotation), _duration, RotateMode.Fast).SetEase(openType);
        isOpen = true;
    }

    public void CloseAtachedDoor() {
        _atachedDoor.DORotate(new Vector3(0, 0, 0), _duration, RotateMode.Fast).SetEase(openType);
        isOpen = false;
    }

    public void AssignLetter(int letterIndex) {
        atachedSequence.setCurrentChildIndex(letterIndex);
        CrateLetter = CrateLettersArray[letterIndex];
    }
}
