/*
 * The static members hold command-line values from startup; the DataMember properties are filled
 * by deserializing the server's update reply.
 */
using System.Runtime.Serialization;

namespace CustomerTradingSystem
{
    [DataContract]
    public class UpdaterConfigation
    {
        //更新请求路径，该值在OnStartup方法进行了赋值
        public static string UpdateRepuest { get; set; }
        /// <summary>
        /// Set from the second and third startup arguments and forwarded unchanged to the update
        /// executable.
        /// </summary>
        public static string StarterKey { get; set; }
        public static string StarterIV { get; set; }
        [DataMember]
        public string UpdateServer { get; set; }
        [DataMember]
        public string IsUpdate { get; set; }
        [DataMember]
        public string UpdateTips { get; set; }
        [DataMember]
        public string LogKey { get; set; }
        [DataMember]
        public string LogIV { get; set; }
    }
}
