/*
 * Holds a one-byte module and a one-byte command identifier for a message, each readable and
 * writable through a property; the parameterless constructor leaves both at 0.
 */
namespace Sellelio.Unity.Net.Client
{
    public class MessageHead
    {
        protected byte _module;
        protected byte _command;
        public MessageHead()
        {
        }

        ///构造方法  
        public MessageHead(byte module, byte command)
        {
            _module = module;
            _command = command;
        }

        public byte Module
        {
            get { return _module; }
            set { _module = value; }
        }
        public byte CommandId
        {
            get { return _command; }
            set { _command = value; }
        }

    }
}
