// Stand-in for Unity's engine: the result of an analytics call, written for this project.
namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }
}
