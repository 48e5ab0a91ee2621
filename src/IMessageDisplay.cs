namespace AvatarQuiz
{
    /// <summary>
    /// Game service that shows short messages on top of the screens.
    /// </summary>
    public interface IMessageDisplay
    {
        void ShowMessage(string message, params object[] parameters);
    }//interface
}//namespace
