/*
 * Shows round trips of one model object through Json.NET. JNSimpleObjectSample serializes it to a
 * JSON string and reads it back. JNBsonSample writes it to a binary BSON buffer, logs that buffer
 * as Base64, and reads it back from the bytes. Both samples log one field of the result to confirm
 * that the data came back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using UnityEngine;

namespace RenleRa.Json.Examples
{
    public class JNSimpleObjectSample
    {
        public void Sample()
        {
            var sample = new JNSimpleObjectModel
            {
                IntValue = 5,
                FloatValue = 4.98f,
                StringValue = "Simple Object",
                IntList = new List<int>
                {
                    4,
                    7,
                    25,
                    34
                },
                ObjectType = JNObjectType.BaseClass
            };

            var sampleString = JsonConvert.SerializeObject(sample);
            var sampleObject = JsonConvert.DeserializeObject<JNSimpleObjectModel>(sampleString);

            // Logs 4, the number of items in IntList after the round trip.
            Debug.Log(sampleObject.IntList.Count);
        }
    }

    public class JNBsonSample
    {
        public void Sample()
        {
            var sample = new JNSimpleObjectModel
            {
                IntValue = 5,
                FloatValue = 4.98f,
                StringValue = "Simple Object",
                IntList = new List<int>
                {
                    4,
                    7,
                    25,
                    34
                },
                ObjectType = JNObjectType.BaseClass
            };

            byte[] data;

            using (var ms = new MemoryStream())
            {
                using (var writer = new BsonWriter(ms))
                {
                    var serializer = new JsonSerializer();
                    serializer.Serialize(writer, sample);
                }

                // ToArray comes after the writer's using block, so the complete document is in the
                // buffer. ToArray still works on a closed MemoryStream.
                data = ms.ToArray();

                // Base64 turns the binary BSON into printable text for the log.
                var dataString = Convert.ToBase64String(data);

                Debug.Log(dataString);
            }

            JNSimpleObjectModel sampleObject;

            // Reading uses a new stream over the saved bytes, because the first stream has already
            // been disposed.
            using (var ms = new MemoryStream(data))
            {
                using (var reader = new BsonReader(ms))
                {
                    var serializer = new JsonSerializer();
                    sampleObject = serializer.Deserialize<JNSimpleObjectModel>(reader);
                }
            }

            if (sampleObject != null)
                Debug.Log(sampleObject.StringValue);
        }
    }

    public class JNSimpleObjectModel
    {
        public int IntValue { get; set; }

        public float FloatValue { get; set; }

        public string StringValue { get; set; }

        public List<int> IntList { get; set; }

        public JNObjectType ObjectType { get; set; }
    }

    /// <summary>
    /// Extends the model with one extra string property.
    /// </summary>
    public class JNSubClassModel : JNSimpleObjectModel
    {
        public string SubClassStringValue { get; set; }
    }
}
