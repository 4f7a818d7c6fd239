namespace Puzzlez
{
#if WINDOWS || XBOX || LINUX ||  APPLE

    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main() 
        {
            CommonLibrary.StaticClasses.Run<MainGameClass>();
        }
    }
#endif
}
