/*
 * Shows two round trips of the same sample model through Json.NET: one through a JSON string with
 * JsonConvert, one through BSON bytes with BsonWriter and BsonReader over memory streams. Each
 * Sample builds the model, serializes it, reads it back and logs one field to the Unity console.
 * The model and its subclass are plain property bags that the serializer reads and fills by
 * property name.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

using Newtonsoft;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;

using RenleRa.Json.Examples;

namespace RenleRa.Json.Examples
{
    /// <summary>
    /// Round trip through a JSON text string.
    /// </summary>
    public class JNSimpleObjectSample
    {
        public JNSimpleObjectSample()
        {   

        }

        public void Sample()
        {
            // Json.NET writes public readable properties by default, so every value set here
            // appears in the output.
            JNSimpleObjectModel model = new JNSimpleObjectModel 
                                        { 
                                              IntValue      = 5
                                            , FloatValue    = 4.98f 
                                            , StringValue   = "Simple Object"
                                            , IntList       = new List<int> { 4, 7, 25, 34 }
                                            , ObjectType    = JNObjectType.BaseClass
                                        };

            
            // Convert the object to a json string
            string jsonString = JsonConvert.SerializeObject(model);

            // Convert the json object back
            JNSimpleObjectModel convert_model = JsonConvert.DeserializeObject<JNSimpleObjectModel>(jsonString);

            // Access the data
            Debug.Log(convert_model.IntList.Count);

        }
    }

    /// <summary>
    /// Round trip through BSON binary data held in memory.
    /// </summary>
    public class JNBsonSample
    {
        public JNBsonSample()
        {   

        }

        public void Sample()
        {
            JNSimpleObjectModel model = new JNSimpleObjectModel 
                                        { 
                                              IntValue      = 5
                                            , FloatValue    = 4.98f 
                                            , StringValue   = "Simple Object"
                                            , IntList       = new List<int> { 4, 7, 25, 34 }
                                            , ObjectType    = JNObjectType.BaseClass
                                        };


            // Starts as an empty array so it is definitely assigned before the read-back block,
            // even though it is only filled inside the first using block.
            byte[] data = new byte[0];

            // This is our conversion code
            using (MemoryStream ms = new MemoryStream())
            {
                // ToArray runs after this block ends, so all BSON output has been written;
                // MemoryStream.ToArray still works if disposing the writer closed the stream.
                using (BsonWriter writer = new BsonWriter(ms))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    
                    // Convert the object to Bson
                    serializer.Serialize(writer, model);
                }

                data = ms.ToArray();

                // This is just to show that it correctly converts to a string
                string base64String = Convert.ToBase64String(data);
                Debug.Log(base64String);
            }


            // This is the conversion code to convert Bson back to an object
            JNSimpleObjectModel convert_model = null;

            // A new stream over the same bytes, so reading starts at position 0.
            using (MemoryStream ms = new MemoryStream(data))
            {
                // BsonReader reads the root as an object by default, matching the single object
                // written above.
                using (BsonReader reader = new BsonReader(ms))
                {
                    JsonSerializer serializer = new JsonSerializer();

                    convert_model = serializer.Deserialize<JNSimpleObjectModel>(reader);
                }
            }

            // Guards the log in case deserialization yields no object.
            if (convert_model != null)
            {
               // It was correctly converted
               Debug.Log(convert_model.StringValue); 
            }
        }
    }

    // This is our simple test model
    public class JNSimpleObjectModel
    {
        /// <summary>
        /// Public setters let Json.NET assign each value when deserializing.
        /// </summary>
        public int             IntValue         { get; set; }
        public float           FloatValue       { get; set; }
        public string          StringValue      { get; set; }
        public List<int>       IntList          { get; set; }
        /// <summary>
        /// Json.NET writes this enum as its underlying number unless a string enum converter is
        /// set.
        /// </summary>
        public JNObjectType    ObjectType       { get; set; }
    }

    /// <summary>
    /// An instance of this subclass serializes with both its own and its inherited properties.
    /// </summary>
    public class JNSubClassModel : JNSimpleObjectModel
    {
        public string SubClassStringValue { get; set; }
    }

}
