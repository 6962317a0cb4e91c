/*
 * Protobuf-net message carrying one 32-bit integer as field 1, plus an extension buffer that holds
 * any fields this class does not know.
 */
using System;

namespace pb_message
{
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LogoutLogMsg")]
    public class LogoutLogMsg : global::ProtoBuf.IExtensible
    {
        private int _status;

        private global::ProtoBuf.IExtension extensionObject;
        
        /// <summary>
        /// A value of 0 equals the declared default and is left off the wire, so a reader cannot
        /// tell an explicit 0 from an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
         
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int status
        {
          get { return _status; }
          set { _status = value; }
        }
        
        #region IExtensible Member
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
  
}
