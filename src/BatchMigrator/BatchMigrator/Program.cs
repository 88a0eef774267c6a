/*
 * Runs the migration named by the second space-separated token of the first argument, and sets
 * exit code 1 on any exception.
 */
using System;

namespace Evrifen.Migration
{
  internal class Program
  {
    static void Main(string[] args)
    {
      try
      {
        // If the argument or its second token is missing, this throws and lands in the catch.
        string[] argsSplit = args[0].Split(' ');
        BatchMigrator.MigratorProcessor processor = new BatchMigrator.MigratorProcessor();
        Console.Write(string.Format("##teamcity[message text='{0}']", argsSplit[1]));
        processor.Process(argsSplit[1]);
      }
      catch (Exception ex)
      {
        Logger.Error(ex.ToString());
        Environment.ExitCode = 1;
      }
    }

    private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
  }
}
