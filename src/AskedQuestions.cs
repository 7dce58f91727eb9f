/*
 * Keeps one scene-wide list of question strings already asked, so later asks can be skipped;
 * lookups use string equality and repeated adds are stored again.
 */
using System.Collections.Generic;
using UnityEngine;

public class AskedQuestions : MonoBehaviour
{
    public List<string> askedStrings = new List<string>();

    public static AskedQuestions Instance { get; private set; }
    private void Awake()
    {
        if (Instance != null && Instance != this) Destroy(gameObject);
        else Instance = this;
    }
    public void AddString(string question)
    {
        askedStrings.Add(question);
    }
    public bool AlsoAsked(string question)
    {
        return askedStrings.Contains(question);
    }
}
