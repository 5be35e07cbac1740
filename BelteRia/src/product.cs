/*
 * Holds one subscribed commodity together with every worksheet topic that watches it, and the
 * quote field each topic shows.
 */
using System.Collections.Generic;
using ExcelDna.Integration.Rtd;

namespace BelteRia
{
    class product
    {
        public string ex;
        public string comm;
        public Dictionary<ExcelRtdServer.Topic, string> dict_topic_type;
        public product(string _ex, string _comm, ExcelRtdServer.Topic _topic, string _type)
        {
            this.ex = _ex;
            this.comm = _comm;
            this.dict_topic_type = new Dictionary<ExcelRtdServer.Topic, string>
            {
                { _topic, _type},
            };
        }
        public bool add_sub(ExcelRtdServer.Topic _topic, string _type)
        {
            // Dictionary.Add throws if this topic is already present, so a topic can join a
            // product only once; otherwise the result is always true.
            this.dict_topic_type.Add(_topic, _type);
            return true;
        }

    }
}
