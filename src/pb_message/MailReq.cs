/*
 * Protobuf-net contract with three strings and one 32-bit integer at tags 1 to 4, plus an
 * extension buffer for unrecognized fields; a member equal to its empty or zero default is omitted
 * when written.
 */
using System;

namespace pb_message
{
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MailReq")]
    public class MailReq : global::ProtoBuf.IExtensible
    {
        private string _account_id = string.Empty;
        private string _old_accountid = string.Empty;
        private int _email_id;
        private string _c_time = string.Empty;
        private global::ProtoBuf.IExtension extensionObject;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string account_id
        {
          get { return _account_id; }
          set { _account_id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string old_accountid
        {
          get { return _old_accountid; }
          set { _old_accountid = value; }
        }
        /// <summary>
        /// Encoded as a varint without ZigZag, so 0 is never sent, values of 128 or more take two
        /// bytes, and negatives take ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"email_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int email_id
        {
          get { return _email_id; }
          set { _email_id = value; }
        }
        /// <summary>
        /// Free text with no format check here; left empty, it is not written and decodes back as
        /// empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string c_time
        {
          get { return _c_time; }
          set { _c_time = value; }
        }

        #region IExtensible Member
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
  
}
