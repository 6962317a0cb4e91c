/*
 * Sets the orthographic sizes of the five scene cameras for the current screen aspect and
 * publishes the cameras through CGlobleConfig. Sizes start from defaults tuned for 1024x614. The
 * reference aspect 1024/614 rounds to 1.67. Only a wider screen shrinks the UI, scene and look
 * sizes by the ratio of the default aspect to the current one. The computed sizes are registered
 * in CameraConfig under a "WxH" name. Update runs the same calculation again through ScaleCamera
 * when the screen size changes.
 */
using UnityEngine;
using System;

/// <summary>
/// 适配工具所依靠的配置
/// 默认分辨率(1024X614)
/// 默认设计尺寸比(1.68f)
/// (1/比例(1.68f)) = 默认尺寸单位world
/// 默认正交相机尺寸SIZE场景(8.47f)
/// 默认正交相机尺寸SIZEUI(1f)
/// 
/// step 1、把SceneCamera,UICamera属性赋值到场景摄像机、UI摄像机！
/// </summary>
public class CameraManager : MonoBehaviour
{
	#region Public Variable
	public Camera SceneCamera;			// 场景实际相机
	public Camera UICamera;				// UI相机-->UI层
    public Camera LightCamera;			// 光照相机-->UI层之后,场景层之前		-->灰色面板Image--->UI图片+文字
    public Camera LookCamera;			// 镜头跟随相机
    public Camera UiAddCamera;			// UI插入镜头特效相机

	#endregion
	#region System Function

	private void Awake()
	{
        // Static references are set first, so other components can reach these cameras through
        // CGlobleConfig.
        CGlobleConfig.SceneCamera = SceneCamera;
        CGlobleConfig.UICamera = UICamera;
        CGlobleConfig.LightCamera = LightCamera;
        CGlobleConfig.LookCamera = LookCamera;
        CGlobleConfig.UIAddCamera = UiAddCamera;
        int defaultWidth = 1024;
        int defaultHeight = 614;
        int tCurWidth = Screen.width;
        int tCurHeight = Screen.height;
        // LastW keeps the longer side and LastH the shorter one. Update compares them with
        // Screen.width and height, so on a portrait screen the next 20-frame check calls
        // ScaleCamera.
        LastW = Screen.width > Screen.height ? Screen.width : Screen.height;
        LastH = Screen.height < Screen.width ? Screen.height : Screen.width;
        float uiSize = 1f;		// UI相机尺寸
        float sceneSize = 8.47f;		// 场景相机尺寸
        float lookSize = 6f;		// 镜头尺寸
        // Both ratios are rounded to two decimals. For example, 1920x1080 gives 1.78 against the
        // default 1.67.
        float defaultScale = (float)Math.Round(defaultWidth * 1.0f / defaultHeight, 2);
        float tCurScale = (float)Math.Round(tCurWidth * 1.0f / tCurHeight, 2);

        print("默认分辨率：" + defaultWidth + "X" + defaultHeight + "(" + defaultScale + ")");
        print("当前分辨率：" + tCurWidth + "X" + tCurHeight + "(" + tCurScale + ")");

        // A screen at or below 1.67, such as 1024x768 at 1.33, keeps the default sizes.
        if (tCurScale > defaultScale)
        {
			// 扩大长度的像素到需求分辨率(3.84 -> 15.2255）（355.52-> 352.25472）
			uiSize *= (defaultScale / tCurScale);		// 当前摄像机旋转个尺寸
            // For 1920x1080 the factor is 1.67/1.78 ≈ 0.938, giving a UI size of about 0.938, a
            // scene size of about 7.95 and a look size of about 5.63.
            sceneSize *= uiSize;
            lookSize *= defaultScale / tCurScale;
        }
        SceneCamera.orthographicSize = sceneSize;
        LightCamera.orthographicSize = sceneSize;
        // Aligns the light camera with the scene camera, so its overlay covers the same area.
        LightCamera.transform.position = SceneCamera.transform.position;
        UICamera.orthographicSize = uiSize;
        UiAddCamera.orthographicSize = uiSize;
        LookCamera.orthographicSize = lookSize;

        camera = new Cameras();
        camera.resolutionName_ = tCurWidth + "X" + tCurHeight;
        camera.sceneCameraSize_ = sceneSize;
        camera.uiCameraSize_ = uiSize;
        // QSize_ is always fixed at 0.47, whatever the screen.
        camera.QSize_ = 0.47f;
        // AddCamreas ignores a name that is already registered, so an earlier entry for this
        // resolution keeps its old values.
        ISingleton<CameraConfig>.Instance().AddCamreas(tCurWidth + "X" + tCurHeight, camera);
	}
    private Cameras camera;
    private int LastW;
    private int LastH;

        void ScaleCamera(){

        int defaultWidth = 1024;
        int defaultHeight = 614;
        int tCurWidth = Screen.width;
        int tCurHeight = Screen.height;
        // Unlike Awake, this stores the raw width and height, which match what Update compares on
        // the next check.
        LastW = Screen.width;
        LastH = Screen.height;
        float uiSize = 1f;		// UI相机尺寸
        float sceneSize = 8.47f;		// 场景相机尺寸
        float lookSize = 6f;		// 镜头尺寸
        float defaultScale = (float)Math.Round(defaultWidth * 1.0f / defaultHeight, 2);
        float tCurScale = (float)Math.Round(tCurWidth * 1.0f / tCurHeight, 2);

        print("默认分辨率：" + defaultWidth + "X" + defaultHeight + "(" + defaultScale + ")");
        print("当前分辨率：" + tCurWidth + "X" + tCurHeight + "(" + tCurScale + ")");

        if (tCurScale > defaultScale)
        {
			// 扩大长度的像素到需求分辨率(3.84 -> 15.2255）（355.52-> 352.25472）
			uiSize *= (defaultScale / tCurScale);		// 当前摄像机旋转个尺寸
            sceneSize *= uiSize;
            lookSize *= defaultScale / tCurScale;
        }
        SceneCamera.orthographicSize = sceneSize;
        LightCamera.orthographicSize = sceneSize;
        LightCamera.transform.position = SceneCamera.transform.position;
        UICamera.orthographicSize = uiSize;
        UiAddCamera.orthographicSize = uiSize;
        LookCamera.orthographicSize = lookSize;

        camera = new Cameras();
        camera.resolutionName_ = tCurWidth + "X" + tCurHeight;
        camera.sceneCameraSize_ = sceneSize;
        camera.uiCameraSize_ = uiSize;
        camera.QSize_ = 0.47f;
        ISingleton<CameraConfig>.Instance().AddCamreas(tCurWidth + "X" + tCurHeight, camera);
    }

	/// <summary>
	/// Polls every 20th frame. Any change of width or height reruns the whole sizing calculation
	/// and tries to register the new resolution.
	/// </summary>
	public void Update()
	{
		// 每二十帧检查一下是否发生了改变 
        if (Time.frameCount % 20 == 0)
        {
            if (LastH != Screen.height || LastW != Screen.width)
            {
                ScaleCamera();
            }
        }
	}
	#endregion
}

/// <summary>
/// 相机配置参数
/// </summary>
public class Cameras
{
    /// <summary>
    /// Orthographic size for the scene and light cameras.
    /// </summary>
    public float        sceneCameraSize_;
    /// <summary>
    /// Orthographic size for the UI and UI effect cameras.
    /// </summary>
    public float        uiCameraSize_;
    /// <summary>
    /// Key format used in CameraConfig: width, "X", then height.
    /// </summary>
    public string       resolutionName_;    //"1024X614"
    public float        QSize_;
    public Cameras()
	{
	}

    /// <summary>
    /// Leaves QSize_ at 0.
    /// </summary>
    public Cameras(string resolutionName, float sceneCameraSize, float uiCameraSize)
    {
        resolutionName_ = resolutionName;
        sceneCameraSize_ = sceneCameraSize;
        uiCameraSize_ = uiCameraSize;
    }
}
