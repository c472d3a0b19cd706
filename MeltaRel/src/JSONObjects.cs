/*
 * Converts between JSON text and data-contract objects, and defines those objects: a login
 * request, a server reply whose data block holds either error details or document fields, and a
 * record of session details. JSONFunctions encodes a JSON string as UTF-8 bytes and reads it with
 * DataContractJsonSerializer, and it writes objects back the same way. The marked classes decide
 * which properties take part, and each one appears under its own property name. A server reply is
 * read as JSONResponse, whose success flag decides whether its data block is used.
 */
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using DNAAPI;

namespace MeltaRel
{
    class JSONFunctions
    {

        public static T DeserializeJSon<T>(string jsonString)
        {

          
            // The serializer is built for the static type T, so the JSON must match T's data
            // contract. Keys with no matching member are ignored, and absent members keep their
            // default values. Malformed JSON makes ReadObject throw rather than return null.
            var dc = new DataContractJsonSerializer(typeof(T));

            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString)))
            {

                
                return (T)dc.ReadObject(stream);

            }




        }
        public static string SerializeJSon<T>(T jsonObject)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // WriteObject writes UTF-8 by default, so decoding the stream bytes as UTF-8 gives
                // back the JSON text.
                DataContractJsonSerializer dataContractJsonSerializer = new DataContractJsonSerializer(typeof(T));
                dataContractJsonSerializer.WriteObject(stream, jsonObject);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }





    [DataContract()]
    class JSONLogin
    {

        [DataMember()]
        public string username
        {
            get;
            set;
        }

        [DataMember()]
        public string password
        {
            get;
            set;
        }

        [DataMember()]
        public bool rememberMe
        {
            get;
            set;
        }

        [DataMember()]
        public string fakeId
        {
            get;
            set;
        }

        /// <summary>
        /// Both constructors set rememberMe to true and fakeId to the same constant; only this one
        /// sets a password.
        /// </summary>
        public JSONLogin (string _username, string _password)
        {
            username = _username;
            password = _password;
            rememberMe = true;
            fakeId = "LoginModel-1";
        }

        /// <summary>
        /// Leaves password null, and the serializer still writes it out as a null member.
        /// </summary>
        public JSONLogin(string _username)
        {
            username = _username;
            rememberMe = true;
            fakeId = "LoginModel-1";
        }



    }

    [DataContract()]
    class JSONResponse
    {
        [DataMember()]
        public bool success
        {
            get;
            set;
        }

        /// <summary>
        /// Holds error details or, after a successful upload, the new revision in rev. The upload
        /// code reads rev only when success is true.
        /// </summary>
        [DataMember()]
        public JSONResponseData data
        {
            get;
            set;
        }

        public JSONResponse()
        {
        }


    }

    [DataContract()]
    class JSONResponseData
    {
        [DataMember()]
        public string errorId
        {
            get;
            set;
        }

        [DataMember()]
        public string errorMsg
        {
            get;
            set;
        }

        [DataMember()]
        public string message
        {
            get;
            set;
        }

        [DataMember()]
        public string httpCode
        {
            get;
            set;
        }

        [DataMember()]
        public string name
        {
            get;
            set;
        }

        [DataMember()]
        public string username
        {
            get;
            set;
        }

        [DataMember()]
        public string rev
        {
            get;
            set;
        }

        [DataMember()]
        public string modified
        {
            get;
            set;
        }

        [DataMember()]
        public string datemodified
        {
            get;
            set;
        }

        [DataMember()]
        public string time
        {
            get;
            set;
        }

        [DataMember()]
        public string description
        {
            get;
            set;
        }

        [DataMember()]
        public string stackTrace
        {
            get;
            set;
        }
    }


    [DataContract()]
    public class JSONSessionAppData
    {
        [DataMember()]
        public string username
        {
            get;
            set;
        }

        [DataMember()]
        public string name
        {
            get;
            set;
        }

        [DataMember()]
        public string jSessionID
        {
            get;
            set;
        }

        [DataMember()]
        public string dnaTuid
        {
            get;
            set;
        }

        /// <summary>
        /// DataContractJsonSerializer does not run this constructor when reading, so deserialized
        /// instances hold only the members present in the JSON.
        /// </summary>
        public JSONSessionAppData(string _username, string _name, string _jsession, string _dnaTuid)
        {
            username = _username;
            name = _name;
            jSessionID = _jsession;
            dnaTuid = _dnaTuid;
        }

    }

}
