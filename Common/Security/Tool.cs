/*
 * Names the Common assembly, for code that looks types up in it (typeof(Tool).Assembly), and
 * reads protobuf lists sent as Base64 text: GetProtoList parses the message TList and returns the
 * entries that match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Common.Security
{
    public class Tool
    {
        public static Tool Instance { get; } = new Tool();

        public List<TItem> GetProtoList<TList, TItem>(string base64, Func<TItem, bool> match) where TList : IEnumerable<TItem>
        {
            using (var stream = new MemoryStream(Convert.FromBase64String(base64)))
                return ProtoBuf.Serializer.Deserialize<TList>(stream).Where(match).ToList();
        }
    }
}
