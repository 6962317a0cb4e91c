/*
 * Gathers raw received bytes in a growable buffer and splits them into framed messages, leaving
 * the body of each frame to a subclass. Put appends bytes and calls Decode, which walks the
 * complete frames recursively, hands each body length to DoDecode and collects the non-null
 * commands. A partial trailing frame stays unread until the next Put. Each frame begins with an
 * 8-byte header: a fixed 4-byte marker, then a 4-byte total length that counts the header itself.
 */
using System;
using System.Collections.Generic;
using Sellelio.Unity.Net.IO;
using UnityEngine;

namespace Sellelio.Unity.Net.Client
{
    public abstract class AbstractNetPackageHandler:IDisposable,NetPackageHandler
    {
        /// <summary>
        /// 缓冲区
        /// </summary>
		protected DynamicBuffer _buffer = new DynamicBuffer(0x8000, Endian.Little);
       
        public DynamicBuffer Buffer
		{
			get
			{
				return _buffer;
			}
		}
        #region 添加要解码的数据，和数据长度

        /// <summary>
        /// 添加要解码的数据，和数据长度
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>

        public List<ICommand> Put(byte[] data)
        {
            _buffer.Write(data);
            return Decode();
        }

        #endregion
		#region 添加要解码的数据，和数据长度

		/// <summary>
		/// 添加要解码的数据，和数据长度
		/// </summary>
		/// <param name="data">要解码的数据</param>
		/// <param name="offset">偏移量</param>
		/// <param name="count">要解码数据的长度</param>
		/// <returns></returns>

		public List<ICommand> Put(byte[] data, int offset, int count)
		{
            Debug.Log("Put Method -> value:" + data + ",offset:" + offset + ",count:" + count);
			_buffer.Write(data, offset, count);
			return Decode();
		}

		#endregion
		#region 解码

		/// <summary>
        /// 解码
        /// </summary>
        /// <returns></returns>
        public List<ICommand> Decode()
        {
            List<ICommand> list = new List<ICommand>();
            Decode(list);
            if (list.Count > 0)
            {
                // Runs only when at least one command came out; otherwise the buffer is left as it
                // is, including a reader position that a partial frame rewound.
                _buffer.PickUp();

            }

            return list; 
        }
        #endregion

        #region 做判断
        /// <summary>
        /// 做判断

        /// </summary>
        /// <param name="result"></param>
        public void Decode(List<ICommand> result)
        {
            Debug.Log("收到" + _buffer.ReadableBytes + "字节");

            // Fewer than 8 bytes cannot hold a header, so nothing is read.
            if (_buffer.ReadableBytes < 8)
            {
                return;
            }

            int i = 0;
            int index = _buffer.ReaderIndex;
            byte[] bytesPacketLength = new Byte[4];
            for (i = 0; i < bytesPacketLength.Length; ++i)
            {
                bytesPacketLength[i] = _buffer.ReadByte();
            }
            // Reversing the bytes before BitConverter.ToInt32 makes the field read as big-endian
            // on a little-endian host.
            Array.Reverse(bytesPacketLength);
            int totalLength = BitConverter.ToInt32(bytesPacketLength, 0);
            // Any value other than this fixed marker ends decoding for this call.
            if (totalLength != 1907063004)
            {
                return;
            }

            byte[] bPacketLength = new Byte[4];
            for (i = 0; i < bPacketLength.Length; ++i)
            {
                bPacketLength[i] = _buffer.ReadByte();
            }
            Array.Reverse(bPacketLength);
            // For example, bytes 00 00 00 14 reverse to 14 00 00 00, which reads as 20 and gives
            // 12 content bytes.
            int bPackLength = BitConverter.ToInt32(bPacketLength, 0);
            // A length below 8 would make the content length negative, so decoding stops.
            if (bPackLength < 8)
            {
                return;
            }
            int contentLength = bPackLength - 8;

            // The frame is incomplete, so the reader goes back to the marker and the whole header
            // is read again once more bytes arrive.
            if (contentLength > _buffer.ReadableBytes)
            {
                _buffer.ReaderIndex = index;
                return;
            }
            // The frame ends exactly at the end of the buffer, so there is nothing left to recurse
            // into.
            if (contentLength == _buffer.ReadableBytes)
            {
                ICommand cmd = DoDecode(contentLength);
                if (cmd != null)
                {
                    result.Add(cmd);
                }
                return;
            }
            else
            {
                ICommand cmd = DoDecode(contentLength);
                if (cmd != null)
                {
                    result.Add(cmd);
                }
                // Jumps to the start of the next frame no matter how many bytes DoDecode consumed,
                // e.g. a frame at index 0 with 12 content bytes puts the next frame at 20.
                _buffer.ReaderIndex = index + contentLength + 8;
                // Each extra frame in one batch adds one level of recursion.
                Decode(result);
            }
        }
        #endregion
        #region 解码抽象方法
        /// <summary>
        /// 解码抽象方法
        /// </summary>
        /// <param name="contentLength"></param>
        /// <returns></returns>

        protected abstract ICommand DoDecode(int contentLength);
        #endregion
        #region IDispose接口
        /// <summary>
        /// IDispose接口
        /// </summary>
        public void Dispose()
        {

        }

        #endregion
    }
}
