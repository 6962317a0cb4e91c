/*
 * Wraps a ParticleSystem on the same GameObject and reports its timing through EffectPlayInterface
 * callbacks. Start looks up the system and plays it. PlayOnce and PlayLoop move the effect, record
 * a start time and choose a mode, which Update then polls each frame. In once mode the end
 * callback fires when the particles have stopped, or, without a particle system, once ContinueTime
 * has passed. In loop mode a play-complete callback fires every InvertalTime seconds until
 * ContinueTime runs out, and then the end callback fires.
 */
using UnityEngine;

public class CEffect : MonoBehaviour
{
	//特效类
	public ParticleSystem   Effect_;												//粒子特效对象
	public EffectPlayInterface EffectInterface_;									//播放完成回调接口
	bool isOnce = false;															//是否只执行一次还是循环播放，默认为false循环播放
	public float ContinueTime;														//持续时长
	public float InvertalTime;														//循环间隔
	float StartTime_;																//开始时间
	float LastTime_;																//间隔开始时间

	// Use this for initialization
	void Start () {
		Effect_ = gameObject.GetComponent<ParticleSystem> ();
		if(Effect_ != null)
		{
			Effect_.playOnAwake = true;
		}
		Play ();
	}
	/**
	 * 播放
	 * */
	public void Play()
	{
		if(Effect_ != null)
		{
			// Rewinds before playing, so Update's time above zero check reflects this run.
			Effect_.time = 0f;
			Effect_.Play();
		}
	}
	// Update is called once per frame
	void Update () {
		if(isOnce)
		{
			//如果特效播放完则调用继续回调
			if(Effect_ != null)
			{
				// Requiring time above zero keeps a system that was never played from counting as
				// finished. Nothing here clears this state, so the callback repeats on each frame
				// while the condition holds.
				if(Effect_.time > 0f && Effect_.isStopped == true)
				{
					//播放时间大于0表示播放过
					if(EffectInterface_ != null)
					{
						EffectInterface_.EndBuffCompleteHandleEvent();
					}
				}
			}
			else
			{
				if(Time.time > StartTime_ + ContinueTime)
				{
					if(EffectInterface_ != null)
					{
						EffectInterface_.EndBuffCompleteHandleEvent();
					}
				}
			}
		}
		else
		{
			if(Time.time > StartTime_ + ContinueTime)
			{
				
				if(EffectInterface_ != null)
				{
					EffectInterface_.EndBuffCompleteHandleEvent();
				}
				// With no interval, the play-complete callback fires only after the deadline,
				// together with the end callback.
				if(InvertalTime == 0f)
				{
					//无播放间隔只调用一次
					if(EffectInterface_ != null)
					{
						EffectInterface_.EffectPlayCompleteHandleEvent();
					}
				}
			}
			else
			{
				if(InvertalTime > 0f)
				{
					if(Time.time > LastTime_ + InvertalTime)
					{
						
						LastTime_ = Time.time;
						if(EffectInterface_ != null)
						{
							EffectInterface_.EffectPlayCompleteHandleEvent();
						}						
					}
				}
			}
		}

	}
	/**
	* 播放
	* */
	public void Play(Vector3 pos)
	{
		gameObject.transform.position = pos;
		Play ();
	}
	/**
	* 播放时间只需指定播放特效一次并持续一定时间
	* */
	public void PlayOnce(Vector3 pos ,float lasttime)
	{


		isOnce = true;
		StartTime_ = Time.time;
		ContinueTime = lasttime;
		Play (pos);

	}
	/**
	* 播放循环时间指定播放特效持续时间，总共发射几次，几次的间隔时间
	* */
	public void PlayLoop(Vector3 pos ,float time, float invert)
	{

		StartTime_ = Time.time;
		LastTime_ = StartTime_;
		InvertalTime = invert;
		// Adds two frames of slack. For example, time 5 at 50 fps (deltaTime 0.02) gives a
		// ContinueTime of 5.04.
		ContinueTime = time + 2 * Time.deltaTime;
		isOnce = false;
		if(Effect_ != null)
		{
			Effect_.loop = true;
		}
		else
		{
			Effect_ = gameObject.GetComponent<ParticleSystem>();
			if(Effect_ != null)
			{
				Effect_.loop = true;
			}
		}

		Play (pos);
	}
	/**
	 * 停止
	 * */
	public void Stop()
	{
		if(Effect_ != null)
		{
			Effect_.Stop();
		}
	}
	/**
	 * 删除
	 * */
	public void Delete()
	{
		Object.Destroy (gameObject);
	}
}
