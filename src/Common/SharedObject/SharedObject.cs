/*
 * Plain MongoDB document classes. Providers nest categories of named movies, cinemas carry release
 * and media data, and tag questions hold an element, a popularity count and sample cinemas.
 */
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace Common.SharedObject
{
  public class ContributionMoviesProvider
  {
    /// <summary>
    /// The driver maps a property named Id to _id and, on insert, fills in a new ObjectId when it
    /// is still empty.
    /// </summary>
    public ObjectId Id { get; set; }
    public List<ContributionMoviesCategory> Categories { get; set; }
  }

  public class ContributionMoviesCategory
  {
    public string Name { get; set; }
    public List<ContributionMovie> Movies { get; set; }
  }

  public class ContributionMovie
  {
    public string Name { get; set; }
    public string Year { get; set; }
  }
}

namespace Common.SharedObject.Cinemas
{
  public class Cinema
  {
    public ObjectId Id { get; set; }
    public string Name { get; set; }
    public string Photo { get; set; }
    public DateTime ReleaseDate { get; set; }
    public double SpectatorNote { get; set; }
    public List<string> Photos { get; set; }
    public List<string> Videos { get; set; }
  }
}

namespace Common.SharedObject.Questions
{
  public class QuestionOnTagMovies
  {
    public string Element { get; set; }
    public int Popularity { get; set; }
    public List<Cinemas.Cinema> Samples { get; set; } = [];
  }
}
