/*
 * Holds the text fields of a share request and turns them into a LitJson object keyed by field
 * name.
 */
using LitJson;

namespace BrivoRix.Unity3d
{
	/// <summary>
	/// Share Info
	/// </summary>
	public class ShareInfo {
		public string toUser;// 仅微博使用，指定谁可以看。
		public string title; // 标题
		public string desc;  // 详细描述
		public string image;  // 图片url
		public string text;   // 分享文本
		public string link;

		public ShareInfo()
		{

		}
		/// <summary>
		/// Builds a new JsonData on every call, so later field changes leave a returned object as
		/// it was.
		/// </summary>
		public JsonData ToJsonData()
		{
			JsonData data = new JsonData();
			data["toUser"] = this.toUser;
			data["title"] = this.title;
			data["desc"] = this.desc;
			data["image"] = this.image;
			data["text"] = this.text;
			data["link"] = this.link;
			return data; 
		}
	}
}
