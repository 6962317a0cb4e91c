/*
 * Decodes the body of one frame into a command through a single ProtobufTransform, on a shared
 * instance created on first use. DoDecode reads a 24-byte prefix whose first field becomes the
 * handle passed to the transform, then the protobuf payload, then a 4-byte trailer that must equal
 * a fixed constant. SetProtoBufDecodeObj must be called before any frame arrives, because DoDecode
 * calls the transform with no null check. A separate byte-keyed table stores and returns
 * transforms through Add, Remove and Get.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sellelio.Unity.Net.IO;
using System.IO;
using UnityEngine;

namespace Sellelio.Unity.Net.Client
{
    public class GoogleProtobufNetPackageHandler : AbstractNetPackageHandler
    {
        /// <summary>
        /// Created on the first GetInstance call and reused after that; the protected constructor
        /// keeps outside code from making more.
        /// </summary>
        private static GoogleProtobufNetPackageHandler _defaultInstance;

        protected GoogleProtobufNetPackageHandler()
        {
        }

        private Hashtable _transformTable = new Hashtable(4);
        private ProtobufTransform protobufDecodeObj_;


        public static GoogleProtobufNetPackageHandler GetInstance()
        {
            if (_defaultInstance == null)
            {
                _defaultInstance = new GoogleProtobufNetPackageHandler();
            }
            return _defaultInstance;
        }
        #region 解码 

        protected override ICommand DoDecode(int contentLength)
        {
            Debug.Log("进入解码");
            // A body too short for the 24-byte prefix and the 4-byte trailer is skipped whole, so
            // the reader stays aligned with the end of the frame.
            if (contentLength < 28)
            {
                _buffer.ReaderIndex += contentLength;
                return null;
            }
            byte[] bHandle = new byte[4];
            for (int i = 0; i < bHandle.Length; i++)
            {
                bHandle[i] = _buffer.ReadByte();
            }
            // As in the frame header, each integer field is read big-endian by reversing the bytes
            // before conversion.
            Array.Reverse(bHandle);
            int handle = BitConverter.ToInt32(bHandle, 0);
            byte[] portInfo = new byte[4];
            for (int i = 0; i < portInfo.Length; i++)
            {
                portInfo[i] = _buffer.ReadByte();
            }
            Array.Reverse(portInfo);
            int port = BitConverter.ToInt32(portInfo, 0);

            byte[] bordcode = new byte[16];
            for (int i = 0; i < bordcode.Length; i++)
            {
                bordcode[i] = _buffer.ReadByte();
            }
            Array.Reverse(bordcode);
            // BitConverter.ToString renders the reversed 16 bytes as hyphen-separated hex pairs.
            string answer = BitConverter.ToString(bordcode, 0);

            // The payload size is the body minus 28 fixed bytes, e.g. a 40-byte body carries 12
            // payload bytes.
            byte[] content = new byte[contentLength - 28];
            for (int i = 0; i < content.Length; i++)
            {
                content[i] = _buffer.ReadByte();
            }
            byte[] bTail = new byte[4];
            for (int i = 0; i < bTail.Length; i++)
            {
                bTail[i] = _buffer.ReadByte();
            }
            Array.Reverse(bTail);
            int nTail = BitConverter.ToInt32(bTail,0);
            // A trailer mismatch drops the frame after all of its bytes have been consumed.
            if (nTail != 495434263)
            {
                return null;
            }
            // The payload is wrapped in a MemoryStream and passed, together with the handle, to
            // the transform set through SetProtoBufDecodeObj.
            MemoryStream s = new MemoryStream(content);
            return protobufDecodeObj_.Transform(handle, s);
        }
        #endregion
        #region 添加
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>

        public void Add(byte key, ProtobufTransform value)
        {
            // Hashtable.Add throws ArgumentException when the key is already present.
            _transformTable.Add(key, value);
        }
        #endregion
        #region 移除
        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="key"></param>
        public void Remove(byte key)
        {
            _transformTable.Remove(key);
        }
        #endregion
        #region 设置解码对象
        /// <summary>
        /// 设置解码对象
        /// </summary>
        /// <param name="obj"></param>
        public void SetProtoBufDecodeObj(ProtobufTransform obj)
        {
            this.protobufDecodeObj_ = obj;
        }
        #endregion
        #region 取出对象
        /// <summary>
        /// 取出对象
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>

        public ProtobufTransform Get(byte key)
        {
            object result = _transformTable[key];
            // The Hashtable indexer returns null for a missing key, so an unknown key yields null
            // instead of throwing.
            if (result == null)
            {
                return null;
            }
            return (ProtobufTransform)result;
        }
        #endregion
    }
}
