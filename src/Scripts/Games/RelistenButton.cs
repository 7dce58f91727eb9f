/*
 * An empty MonoBehaviour whose Start does nothing, so attaching it adds no behaviour.
 */
using UnityEngine;
using EduUtils.Events;
using EduUtils.Interface.Events;
using EduUtils.Interface.InterfacePlayList;
using EduUtils.Interface.Navigation;
using EduUtils.Sound;
using UnityEngine.Analytics;
using Scripts.Interface;
using UnityEngine.SceneManagement;

namespace Scripts.Games
{
    public class RelistenButton : MonoBehaviour
    {
        // Use this for initialization
        public void Start()
        {

        }
    }
}
