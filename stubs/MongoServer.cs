/*
 * Unlike a real MongoDB server, commands always answer ok, and documents sent in any command's
 * sequence are appended to its collection. Finds also return every match in one batch, and filters
 * work only as $in lists.
 */
#:package MongoDB.Bson@3.14.0
// Stand-in for MongoDB, which cannot run here: hello, insert and find, kept in memory.
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using System.Net;
using System.Net.Sockets;

var collections = new Dictionary<string, List<BsonDocument>>();
var listener = new TcpListener(IPAddress.Loopback, 27017);
listener.Start();
while (true)
{
  NetworkStream stream = listener.AcceptTcpClient().GetStream();
  new Thread(() => Serve(stream)).Start();
}

void Serve(NetworkStream stream)
{
  var reader = new BinaryReader(stream);
  var writer = new BinaryWriter(stream);
  try
  {
    while (true)
    {
      int length = reader.ReadInt32(), requestId = reader.ReadInt32();
      reader.ReadInt32();
      int opCode = reader.ReadInt32();
      var body = new MemoryStream(reader.ReadBytes(length - 16));
      var reply = new BsonDocument { { "isWritablePrimary", true }, { "maxWireVersion", 21 }, { "ok", 1 } };
      byte[] prefix = new byte[opCode == 2004 ? 20 : 5];
      if (opCode == 2004)
        prefix[16] = 1;
      else
        Answer(body, reply);
      byte[] document = reply.ToBson();
      writer.Write(16 + prefix.Length + document.Length);
      writer.Write(0);
      writer.Write(requestId);
      writer.Write(opCode == 2004 ? 1 : 2013);
      writer.Write(prefix);
      writer.Write(document);
    }
  }
  catch (IOException)
  {
  }
}

void Answer(MemoryStream body, BsonDocument reply)
{
  body.Position = 5;
  var command = BsonSerializer.Deserialize<BsonDocument>(body);
  var documents = new List<BsonDocument>();
  while (body.ReadByte() == 1)
  {
    long end = body.Position + new BinaryReader(body).ReadInt32();
    while (body.ReadByte() != 0)
    {
    }
    while (body.Position < end)
      documents.Add(BsonSerializer.Deserialize<BsonDocument>(body));
  }
  string ns = command["$db"] + "." + command[0];
  var filter = command.GetValue("filter", new BsonDocument()).AsBsonDocument;
  lock (collections)
  {
    collections.TryAdd(ns, []);
    collections[ns].AddRange(documents);
    var found = collections[ns].Where(document => filter.All(condition => condition.Value["$in"].AsBsonArray.Contains(document[condition.Name])));
    reply.Add("cursor", new BsonDocument { { "firstBatch", new BsonArray(found) }, { "id", 0L }, { "ns", ns } });
  }
}
