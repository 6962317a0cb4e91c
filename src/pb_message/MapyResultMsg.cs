/*
 * Protobuf-net contract pairing a 32-bit integer at tag 1 with a string at tag 2, plus an
 * extension buffer. The string field is declared first, but the tag numbers, not declaration
 * order, fix the encoding.
 */
using System;

namespace pb_message
{
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MapyResultMsg")]
    public class MapyResultMsg : global::ProtoBuf.IExtensible
    {
        private string _msg = string.Empty;
        private int _status;
        private global::ProtoBuf.IExtension extensionObject;
        
        /// <summary>
        /// A 0 here equals the default and is dropped from the output, so a reader gets 0 whether
        /// or not it was set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int status
        {
          get { return _status; }
          set { _status = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string msg
        {
          get { return _msg; }
          set { _msg = value; }
        }

        #region IExtensible Member
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
  
}
