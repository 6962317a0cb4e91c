/*
 * Shows a pop-up dialog whose layout depends on an EDialogStyle: text only, closed by tapping the
 * background, or one or two buttons. Callers pick a ShowDialog overload, which may first store the
 * destroy-on-click flag or the callback, then applies the style (which hooks NGUI click and press
 * listeners) and sets the text. A click restores the camera depth that the two-argument ShowDialog
 * lowers, reports 0, 1 or 2 to delegate_, and may ask CDialogManager to destroy the dialog.
 */
using System;
using UnityEngine;

public class CSimpleDialog : MonoBehaviour
{

	public UILabel contextLabel_;
	public GameObject BackGround;
	public GameObject button01_;
	public GameObject button02_;
	public GameObject DebrisSell_;
	public UILabel FoodNumber_;
	/// <summary>
	/// Set by SetStyle and read on each click, so a background tap closes the dialog only in the
	/// text-only style.
	/// </summary>
	EDialogStyle dialogStyle_;
	
	public delegate void OnClickDialogDelegate (int buttonID);

	/// <summary>
	/// Receives 0 for a background tap in the text-only style, 1 for button01_ and 2 for button02_;
	/// it may be null, and clicks then report nothing.
	/// </summary>
	public OnClickDialogDelegate delegate_;
	//文字描述
	string content_ = string.Empty;
	//标题
	string title_ = string.Empty;
	//是否点击按钮后销毁对话框
	private bool bDestroyOnClick_ = false;

	/// <summary>
	/// Swaps the text label for the DebrisSell_ group and puts number into FoodNumber_; the style
	/// and button listeners are left unchanged, so SetStyle is still needed for the buttons to
	/// respond.
	/// </summary>
	public void ShowDebrisSell (string number, string title)
	{
		SetTitle (title);
		contextLabel_.gameObject.SetActive (false);
		DebrisSell_.SetActive (true);
		FoodNumber_.text = number;
	}

	public void ShowDialog (string content, string title)
	{
		// Only this overload lowers CGlobleConfig.LookCamera to depth 0; OnClickCallBack sets it
		// back to 1.
		CGlobleConfig.LookCamera.depth = 0f;
		SetContent (content);
		SetTitle (title);
	}

	/// <summary>
	/// 设置dialog的样式
	/// </summary>
	/// <param name="content">Content.</param>
	/// <param name="title">Title.</param>
	/// <param name="style">Style.</param>
	public void ShowDialog (string content, string title, EDialogStyle style)
	{
		SetStyle (style);
		SetContent (content);
		SetTitle (title);
	}

	/// <summary>
	/// 设置dialog的样式
	/// </summary>
	/// <param name="content">Content.</param>
	/// <param name="title">Title.</param>
	/// <param name="style">Style.</param>
	public void ShowDialog (string content, string title, EDialogStyle style, bool bDestroyOnClick)
	{
		DestoryOnClick (bDestroyOnClick);
		ShowDialog (content, title, style);
	}
	
	/// <summary>
	/// 设置dialog的样式
	/// </summary>
	/// <param name="content">Content.</param>
	/// <param name="title">Title.</param>
	/// <param name="style">Style.</param>
	public void ShowDialog (string content, string title, EDialogStyle style, OnClickDialogDelegate callback)
	{
		// The callback is stored first; the three-argument overload then styles and fills the
		// dialog.
		SetDelegate (callback);
		ShowDialog (content, title, style);
	}

	/// <summary>
	/// Sets the style.
	/// </summary>
	/// <param name="style">Style.</param>
	public void SetStyle (EDialogStyle style)
	{
		dialogStyle_ = style;
		// Text-only style: both buttons are hidden, the label is moved to (0, 12, 0) and made to
		// shrink its text to fit a 430 by 130 area, and the background becomes the click target
		// that closes the dialog.
		if (dialogStyle_ == EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON) {
			button01_.SetActive (false);
			button02_.SetActive (false);
			contextLabel_.transform.localPosition = new Vector3 (0f, 12f, 0f);
			contextLabel_.overflowMethod = UILabel.Overflow.ShrinkContent;
			contextLabel_.GetComponent<UIWidget> ().SetDimensions (430, 130);

			UIEventListener.Get (BackGround).onClick += OnClickCallBack;
		} else if (dialogStyle_ == EDialogStyle.EN_DIALOG_TYPE_SINGLE_BUTTON) {
			button01_.SetActive (true);
			Vector3 OriginPos = button01_.transform.localPosition;
			// Centres the lone button horizontally while keeping its height.
			button01_.transform.localPosition = new Vector3 (0f, OriginPos.y, 0f);
			button02_.SetActive (false);
			UIEventListener.Get (button01_).onClick += OnClickCallBack;

			UIEventListener.Get (button01_).onPress += OnPressHandleEvent;
		} else if (dialogStyle_ == EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON) {
			button01_.SetActive (true);
			button02_.SetActive (true);
			UIEventListener.Get (button01_).onClick += OnClickCallBack;
			UIEventListener.Get (button02_).onClick += OnClickCallBack;
			UIEventListener.Get (button01_).onPress += OnPressHandleEvent;
			UIEventListener.Get (button02_).onPress += OnPressHandleEvent;
		} else if (dialogStyle_ == EDialogStyle.EN_DIALOG_TYPE_THREE_BUTTON) {
			button01_.SetActive (true);
			button02_.SetActive (true);
			UIEventListener.Get (button01_).onClick += OnClickCallBack;
			UIEventListener.Get (button02_).onClick += OnClickCallBack;
			UIEventListener.Get (button01_).onPress += OnPressHandleEvent;
			UIEventListener.Get (button02_).onPress += OnPressHandleEvent;

		}
	}

	/// <summary>
	/// 销毁Button回调
	/// </summary>
	public void ButtonCallBackRemove ()
	{
		// The null checks let this run when a button reference is unset.
		if (button01_ != null) {
			UIEventListener.Get (button01_).onClick -= OnClickCallBack;
			UIEventListener.Get (button01_).onPress -= OnPressHandleEvent;
		}
		if (button02_ != null) {
			UIEventListener.Get (button02_).onClick -= OnClickCallBack;
			UIEventListener.Get (button02_).onPress -= OnPressHandleEvent;
		}
	}

	/// <summary>
	/// Sets the button content.
	/// </summary>
	/// <param name="strButton01">String button01.</param>
	public void SetButtonContent (string strButton01)
	{
	}

	/// <summary>
	/// Sets the button content.
	/// </summary>
	/// <param name="strButton01">String button01.</param>
	/// <param name="strButton02">String button02.</param>
	public void SetButtonContent (string strButton01, string strButton02)
	{
		SetButtonContent (strButton01);
	}

	/// <summary>
	/// Sets the button content.
	/// </summary>
	/// <param name="strButton01">String button01.</param>
	/// <param name="strButton02">String button02.</param>
	/// <param name="strButton03">String button03.</param>
	public void SetButtonContent (string strButton01, string strButton02, string strButton03)
	{
	}
	
	/// <summary>
	/// Sets the delegate.
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void SetDelegate (OnClickDialogDelegate callback)
	{
		delegate_ = callback;
	}

	/// <summary>
	/// Sets the visiable.
	/// </summary>
	/// <param name="bShow">If set to <c>true</c> b show.</param>
	public void SetVisiable (bool bShow)
	{
		// Toggles the whole dialog object; listeners and the delegate stay attached.
		if (gameObject != null) {
			gameObject.SetActive (bShow);
		}
	}

	/// <summary>
	/// Destorys the on click.
	/// </summary>
	/// <param name="bDestory">If set to <c>true</c> b destory.</param>
	public void DestoryOnClick (bool bDestory)
	{
		bDestroyOnClick_ = bDestory;
	}
	
	/// <summary>
	/// Sets the content.
	/// </summary>
	/// <param name="content">Content.</param>
	public void SetContent (string content)
	{
		content_ = content;
		// content_ keeps a copy of the text shown by the label.
		contextLabel_.text = content_;
	}
	
	/// <summary>
	/// Sets the content.
	/// </summary>
	/// <param name="content">Content.</param>
	/// <param name="contentColor">Content color.</param>
	public void SetContent (string content, Color32 contentColor)
	{
		SetContent (content);
		SetContentColor (contentColor);
	}

	/// <summary>
	/// Sets the content color.
	/// </summary>
	/// <param name="color">Color.</param>
	public void SetContentColor (Color32 color)
	{
		contextLabel_.color = color;
	}

	/// <summary>
	/// Sets the title.
	/// </summary>
	/// <param name="title">Title.</param>
	public void SetTitle (string title)
	{
		title_ = title;
	}
	
	/// <summary>
	/// Sets the title.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="titleColor">Title color.</param>
	public void SetTitle (string title, Color32 titleColor)
	{
		SetTitle (title);
		SetTitleColor (titleColor);
	}
	
	/// <summary>
	/// Sets the color of the title.
	/// </summary>
	/// <param name="titleColor">Title color.</param>
	public void SetTitleColor (Color32 titleColor)
	{
	}

	/// <summary>
	/// Ons the click call back.
	/// </summary>
	/// <param name="button">Button.</param>
	public void OnClickCallBack (GameObject button)
	{
		// In the text-only style, a background tap restores the camera depth, destroys the dialog
		// immediately (delay 0) and then reports 0.
		if (button == BackGround && dialogStyle_ == EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON) {
			CGlobleConfig.LookCamera.depth = 1f;
			ISingleton<CDialogManager>.Instance ().DestoryDialog (this,0f);	
			if (delegate_ != null) {
				delegate_ (0);
			}
		}

		// Buttons restore the camera depth only when a delegate is set; without one, the depth
		// stays as it was.
		if (button == button01_) {
			if (delegate_ != null) {
				CGlobleConfig.LookCamera.depth = 1f;
				delegate_ (1);
			}
		} else if (button == button02_) {
			if (delegate_ != null) {
				CGlobleConfig.LookCamera.depth = 1f;
				delegate_ (2);
			}
		}

		// Runs for any click that reached this handler, including background taps.
		if (bDestroyOnClick_) {
			ISingleton<CDialogManager>.Instance ().DestoryDialog (this,0f);	
		}

	}

	private void OnPressHandleEvent (GameObject obj, bool press)
	{
		// Forwards press and release of the dialog's buttons to CGlobleConfig's shared press
		// handling.
		CGlobleConfig.OnPressHandleEvent (obj,press);
	}
}
