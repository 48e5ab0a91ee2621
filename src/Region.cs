namespace AvatarQuiz
{
    /// <summary>
    /// Which question pool is played. All is the US and EU questions together.
    /// </summary>
    public enum Region
    {
        US,
        EU,
        All
    }//enum
}//namespace
