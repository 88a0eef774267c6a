/*
 * Runs a migrator processor on the second command-line argument, logging any exception and setting
 * exit code 1.
 */
namespace BatchMigrator
{
    internal class Program
    {
        private static readonly Evrifen.Teamcity.Loggers.IProviderLogger Logger = new Evrifen.Teamcity.Loggers.TeamcityLogger(NLog.LogManager.GetCurrentClassLogger());
        private static void Main(string[] args)
        {
            try
            {
                // A single argument like "run path" splits on spaces, so newargs[1] is "path";
                // with fewer than two parts the index throws and is caught.
                var newargs = args.Length == 1 ? args[0].Split(' ') : args;
                var processor = new MigratorProcessor();
                processor.Process(newargs[1]);
            }
            catch (System.Exception e)
            {
                Logger.Error(e.ToString());
                System.Environment.ExitCode = 1;
            }
        }
    }
}
