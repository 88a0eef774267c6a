/*
 * Seeds three contribution providers, each with a "space" category, and one cinema per movie name.
 * It then runs the contributor-tag-to-question-tag migration and checks that a single merged
 * question results, with popularity 3, one per provider.
 */
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using System;
using Xunit;

namespace BatchMigrator.Tests
{
  public class MigratorProcessorTests
  {
    [Fact]
    public void ProcessStoresOneQuestionPerMergedCategory()
    {
      foreach (string name in new[] { "Heat", "Ran", "Alien" })
      {
        var category = new ContributionMoviesCategory { Name = "space", Movies = [new ContributionMovie { Name = "Alien", Year = "1979" }, new ContributionMovie { Name = name, Year = "1979" }] };
        MongoContext.Instance.ContributionMoviesProviderCollectionFactory.AddItem(new ContributionMoviesProvider { Categories = [category] });
        // Only the Alien cinema is dated 1979. Heat and Ran are dated 1985 although their
        // contributions say 1979, so the test expects Alien as the lone sample.
        MongoContext.Instance.CinemaFactory.AddItem(new Cinema { Name = name, Photo = name, ReleaseDate = new DateTime(name == "Alien" ? 1979 : 1985, 6, 1), Photos = [], Videos = [] });
      }

      new MigratorProcessor().Process("contributor-tag-to-question-tag");

      var question = Assert.Single(MongoContext.Instance.QuestionTagMoviesCollectionFactory.GetItems());
      Assert.Equal(("space", 3), (question.Element, question.Popularity));
      Assert.Equal("Alien", Assert.Single(question.Samples).Name);
    }
  }
}
