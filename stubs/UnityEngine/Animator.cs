// Stand-in for Unity's engine: an animator that prints the state it is asked to play, written for this project.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
            System.Console.WriteLine("[animation] " + name + ": " + stateName);
        }
    }
}
