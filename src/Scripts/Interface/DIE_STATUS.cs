namespace Scripts.Interface
{
    /// <summary>
    /// The states passed to MainGameScript.die. Constants rather than an enum, because die takes
    /// an int.
    /// </summary>
    public static class DIE_STATUS
    {
        public const int BAD = 0;
        public const int GOOD = 1;
    }
}
