/*
 * Reports each error twice: as a TeamCity service message on standard output and through the
 * supplied NLog logger.
 */
using System;

namespace Evrifen.Teamcity.Loggers
{
  public interface IProviderLogger
  {
    void Error(string message);
  }

  public class TeamcityLogger(NLog.Logger logger) : IProviderLogger
  {
    public void Error(string message)
    {
      Console.WriteLine($"##teamcity[message text='{message}' status='ERROR']");
      logger.Error(message);
    }
  }
}
