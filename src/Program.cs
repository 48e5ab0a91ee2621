using System;

namespace AvatarQuiz
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            try
            {
                using (AvatarQuizGame game = new AvatarQuizGame())
                {
                    game.Run();
                }
            }
            catch (Exception exc)
            {
                using (ExceptionHandler handler = new ExceptionHandler(exc))
                {
                    handler.Run();
                }
            }
        }
    }
#endif
}
