/*
 * Merges the movie categories of every contribution provider into one list keyed by category name,
 * then turns each category that has movies into a stored tag question with up to ten sample
 * cinemas. The merge runs first because each question's popularity is the combined movie count.
 */
using Common.Datas;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Questions;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BatchMigrator
{
  public class MigratorProcessor
  {
    internal void Process(string arg)
    {
      switch (arg)
      {
        case "contributor-tag-to-question-tag":
          List<ContributionMoviesCategory> categories = new List<ContributionMoviesCategory>();
          MongoContext.Instance.ContributionMoviesProviderCollectionFactory.GetItems().ForEach(provider =>
          {
            provider.Categories.ForEach(category =>
            {
              // The first category seen with a name is kept as that object itself, so later
              // duplicates add their movies into it.
              if (categories.All(a => a.Name != category.Name))
                categories.Add(category);
              else
              {
                if (category.Movies == null)
                  return;
                ContributionMoviesCategory catToUpdate = categories.SingleOrDefault(a => a.Name == category.Name);
                category.Movies.ForEach(movie =>
                {
                  if (catToUpdate != null && catToUpdate.Movies == null)
                    return;
                  // Movies are deduplicated by name and year, so the same title and year listed by
                  // a second provider adds nothing.
                  if (catToUpdate != null && catToUpdate.Movies.All(a => !(a.Name == movie.Name && a.Year == movie.Year)))
                  {
                    catToUpdate.Movies.Add(movie);
                  }
                });
              }
            });
          });

          categories.Where(a => a.Movies != null).OrderByDescending(a => a.Movies.Count).AsParallel().ForEach(category =>
            {
              // question création
              QuestionOnTagMovies question = new QuestionOnTagMovies
              {
                Element = category.Name,
                Popularity = category.Movies.Count
              };
              if (category.Movies.Any())
              {
                List<Cinema> top = MongoContext.Instance.CinemaFactory.GetCinemasByNames(category.Movies.Select(a => a.Name).ToList());
                // The lookup matched on name alone, so this keeps only cinemas that have a photo
                // and whose release year also matches.
                IEnumerable<Cinema> movies = top.Where(a => a.Photo != null && category.Movies.Any(b => b.Name == a.Name && b.Year == a.ReleaseDate.Year.ToString()));
                // Only cinemas with videos count. They are ranked by spectator note, release date,
                // photo count and video count, all descending, and the top ten are kept.
                question.Samples.AddRange(movies.Where(a => a.Videos != null).OrderByDescending(a => a.SpectatorNote).ThenByDescending(a => a.ReleaseDate).ThenByDescending(a => a.Photos.Count).ThenByDescending(a => a.Videos.Count).Take(10));

                MongoContext.Instance.QuestionTagMoviesCollectionFactory.AddItem(question);
              }
            });
          break;
      }
    }
  }
}
