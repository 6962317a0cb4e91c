/*
 * Carries one message as a command: either a MessageHead with raw bytes, a decoded object or both,
 * or a string command with an error code. Pairs of accessors read the same fields: Head() and
 * MessageHead, ToArray() and Array, ToObject() and Object.
 */
using System;

namespace Sellelio.Unity.Net.Client
{
    public class ProtobufCommand : IDisposable, ICommand
    {
        #region 功能二
        protected MessageHead _head;
        protected byte[] _array;
        protected object _object;
        
        protected string _stringCommand;
        protected int _errorcode;
        public ProtobufCommand()
        {
        }
       public ProtobufCommand(string stringCommand, int errorcode)
        {
            _stringCommand = stringCommand;
            _errorcode = errorcode;
        }
        public ProtobufCommand(string stringCommand, object obj)
        {
            _stringCommand = stringCommand;
            // This form marks success by setting the error code to 0.
            _errorcode = 0;
            _object = obj;
        }
        /**构造方法*/
        public ProtobufCommand(MessageHead head)
        {
            this._head = head;
        }
        /**构造方法*/
        public ProtobufCommand(MessageHead head, object obj)
            : this(head)
        {
            this._object = obj;
        }
        /**构造方法*/
        public ProtobufCommand(MessageHead head, byte[] array)
            : this(head)
        {
            this._array = array;
        }
        /**构造方法*/
        public ProtobufCommand(MessageHead head, byte[] array, object obj)
            : this(head, array)
        {
            // This constructor chains to the head-and-array one, which chains to the head-only
            // one, so all three fields end up set.
            this._object = obj;
        }
       public int GetErrorCode()
        {
            return _errorcode;
        }
        /**消息头*/
       public MessageHead MessageHead
        {
            get { return _head; }
            set { _head = value; }
        }
        public string GetStringCommand()
        {
            return _stringCommand;
        }

        /**消息体对象*/
        public object Object
        {
            get { return _object; }
            set { _object = value; }
        }

        /**消息体数据*/
        public byte[] Array
         {
            get { return _array; }
            set { _array = value; }
        }


        /**返回消息头*/
        public MessageHead Head()
        {
            return _head;
        }

        /**返回消息体数据*/
        public byte[] ToArray()
        {
            return _array;
        }

        /**返回消息体对象*/
        public object ToObject()
        {
            return _object;
        }
        public void Dispose()
        {
            // Drops the payload references and then forces a garbage collection on every call, so
            // each disposal pays for a full collection.
            _array = null;
            _object = null;
            System.GC.Collect();
        }

        #endregion
    }

}
