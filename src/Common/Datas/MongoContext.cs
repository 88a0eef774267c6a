/*
 * Exposes one shared MongoContext whose properties each wrap a MongoDB collection, so callers can
 * insert and read documents by type without touching the driver.
 */
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Questions;
using MongoDB.Driver;
using System.Collections.Generic;

namespace Common.Datas
{
  public class MongoContext
  {
    internal static readonly IMongoDatabase Database = new MongoClient().GetDatabase("Evrifen");

    public static MongoContext Instance { get; } = new();

    public CollectionFactory<ContributionMoviesProvider> ContributionMoviesProviderCollectionFactory { get; } = new();
    public CinemaFactory CinemaFactory { get; } = new();
    public CollectionFactory<QuestionOnTagMovies> QuestionTagMoviesCollectionFactory { get; } = new();
  }

  public class CollectionFactory<T>
  {
    /// <summary>
    /// Each collection is named after T's short type name, so Cinema documents go to "Cinema" in
    /// the Evrifen database.
    /// </summary>
    protected readonly IMongoCollection<T> Collection = MongoContext.Database.GetCollection<T>(typeof(T).Name);

    public List<T> GetItems() => Collection.Find(_ => true).ToList();

    public void AddItem(T item) => Collection.InsertOne(item);
  }

  public class CinemaFactory : CollectionFactory<Cinema>
  {
    /// <summary>
    /// The driver turns names.Contains into an $in filter on Name, so an empty list matches no
    /// cinema.
    /// </summary>
    public List<Cinema> GetCinemasByNames(List<string> names) => Collection.Find(a => names.Contains(a.Name)).ToList();
  }
}
