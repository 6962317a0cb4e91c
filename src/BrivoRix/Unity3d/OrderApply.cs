/*
 * Requests a payment order from a remote service and returns either its id or the error. apply
 * builds a form from uid, goods name and price. It signs the method, timestamp, the same fields as
 * a query string, and the URL path with HMAC-SHA1 under the API key. It sends the signature and
 * timestamp as headers, blocks until the reply arrives, then reads order.id from the JSON.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using UnityEngine;
using LitJson;

namespace BrivoRix.Unity3d
{
	public class OrderApply : MonoBehaviour
	{
		private static readonly string GameId = "YOUR_GAME_ID";
		private static readonly string ApiKey = "YOUR_API_KEY";
		private static readonly string ApplyOrderUrl = "https://service.mkey.163.com/mpay_sandbox/games/" + GameId + "/orders";


		/// <summary>
		/// HmacSha1加密算法
		/// </summary>
		/// <param name="key">加密key</param>
		/// <param name="input">待加密字符串</param>
		/// <returns></returns>
		static byte[] HmacSha1Sign(string key, string input)
		{
			// Both the key and the input are UTF-8 encoded, so the receiver must sign the same
			// bytes. The raw 20-byte digest is returned, and the caller Base64-encodes it.
			HMACSHA1 hmac = new HMACSHA1(Encoding.GetEncoding("utf-8").GetBytes(key));

			byte[] data = Encoding.GetEncoding("utf-8").GetBytes(input);
			MemoryStream stream = new MemoryStream(data);
			byte[] hash = hmac.ComputeHash(stream);

			return hash;
		}

		/// <summary>
		/// 获取当前时间戳
		/// </summary>
		/// <returns></returns>
		private static int CurrentTimestamp()
		{
			return (int)(DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1)).TotalSeconds;
		}

		
		public static Payment apply(string uid, string goods_name, string price)
		{
			WWWForm requestForm = new WWWForm();
			requestForm.AddField("uid", uid);
			requestForm.AddField("goods_name", goods_name);
			requestForm.AddField("price", price);

			var parameters = new Dictionary<string, string>();
			parameters.Add("uid", uid);
			parameters.Add("goods_name", goods_name);
			parameters.Add("price", price);
			
			StringBuilder param = new StringBuilder();
			int i = 0;
			// This builds uid=…&goods_name=…&price=… from the raw values in insertion order. This
			// string, not the form body, is what gets signed.
			foreach (string key in parameters.Keys)
			{
				if (i > 0)
				{
					param.AppendFormat("&{0}={1}", key, parameters[key]);
				}
				else
				{
					param.AppendFormat("{0}={1}", key, parameters[key]);
				}
				i++;
			}
			
			int timestamp = CurrentTimestamp();

			//HTTP-Verb\nX-Mpay-Timestamp\n$content\nURLPath
			string sign_str = "POST\n" + timestamp + "\n" + param.ToString() + "\n/mpay_sandbox/games/" + GameId + "/orders";

			// The signature covers the same timestamp that goes out in X-Mpay-Timestamp, so both
			// must come from this one value.
			string authorization = Convert.ToBase64String(HmacSha1Sign(ApiKey, sign_str));

			Hashtable headers = new Hashtable();
			headers.Add("Content-Type", "application/x-www-form-urlencoded; charset=utf-8");
			headers.Add("Authorization", "MPAY :" + authorization);
			headers.Add("X-Mpay-Timestamp", string.Empty + timestamp);


			WWW www = new WWW(ApplyOrderUrl, requestForm.data, headers);

			while (!www.isDone);

			Payment result = new Payment();

			// A null error counts as success, and only then is the order id read from the reply.
			if (www.error == null)
			{
				string json = www.text;
				JsonData JD = JsonMapper.ToObject(json);
				JsonData jd_order = JD["order"];
				result.success = true;
				result.order_id = (string) jd_order["id"];
			}
			else
			{
				result.success = false;
				result.error_msg = www.error;
			}

			return result;
		}

	}

	/// <summary>
	/// 网易统一支付接口返回的消息体
	/// </summary>
	public class Payment
	{
		public bool success;
		//网易统一支付接口的订单号
		public string order_id;

		public string error_msg;
	}
}
