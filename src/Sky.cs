/*
 * Positions a sky backdrop and its cloud animation. The cloud clip is frozen at a frame chosen
 * from the game clock on each physics step, while SetPos slides the sky sideways with the followed
 * character and, in some areas, up and down with its height. Init must run before the other
 * methods, because it finds the cloud Animation and records the starting y that SetPos falls back
 * to.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Sky : Module {
	//====================
	// Editor(Inspector)
	//====================
	public float m_XL;
	public float m_XR;
	/// <summary>
	/// Editor-set horizontal end positions; SetPos interpolates between them.
	/// </summary>
	public float[] m_Y = new float[8];

	//====================
	// List
	//====================
	// cloudオブジェクト
	Animation cloud;
	private float default_y;
	
	public float animation_time;

	public void Init() {
		default_y = transform.localPosition.y;

		cloud = transform.FindChild("cloud_manager").GetComponent<Animation>();
		SetCloudFrame();
		animation_time = cloud["cloud_manager"].time;
	}

	private void FixedUpdate(){
		if ( o.d != null ) {
			SetCloudFrame();
			animation_time = cloud["cloud_manager"].time;
		}
	}

	private static float RR_BORDER_TOP_Y	 = -30.0f;
	private static float RR_BORDER_BOTTOM_Y  = -50.0f;
	private static float RR_BORDER_LL_TOP_Y  = -20.0f;
	private static float RR_BORDER_LL_BOTTOM_Y = -80.0f;

	private static float TOP_Y		 = 16.8f;
	private static float BOTTOM_Y 	 = 43.0f;

	/***
	 * 時間から雲の位置取得
	 */
	private void SetCloudFrame() {
		// 時間取得	
		Data.sTIME now_time = o.d.Time();
		// Scales minutes 0 to 59 onto hundredths of an hour, so hm reads like a decimal clock, for
		// example 23:00 giving 2300.
		int m = (int)(now_time.minute * 1.666666666f);
		int hm = now_time.hour*100 + m; 

		int new_hm = hm - 2200;	// 22:00メインキャラ左シフト  0 - 600へ(601+) 
		// The frame is measured from 22:00 across a 600-unit span. For example, 23:00 gives new_hm
		// 100 and per about 0.167.
		float per = new_hm / 600f;

		// 位置
		cloud["cloud_manager"].normalizedTime = per;
		// With speed 0 the Animation holds the sampled frame instead of advancing.
		// StartCloudMotion and StopCoroutine-free StopCloudMotion toggle this speed.
		cloud["cloud_manager"].speed = 0.0f;
		cloud.Play();
	}

	public void Clear() {
		Init();
	}

	public void StartCloudMotion() {
		cloud["cloud_manager"].speed = 1f;
	}

	public void StopCloudMotion() {
		cloud["cloud_manager"].speed = 0f;
	}

	/**
	 * 移動
	 */
	public void SetPos(int focus, int lower_layer, float y_per) {
		if ( o.d.Mode() == Data.eMODE.GAME ||
			 ((o.map.Target()._type != Character.eTYPE.HERO) && (o.d.Mode() == Data.eMODE.OPENING)) ) {
			// 位置
			float x = o.map._target.transform.localPosition.x / (Map.tLATERAL_BORDER[4, focus] - Map.tLATERAL_BORDER[0, focus]);

			float y = default_y;

			Data.eAREA area = o.d.Area(o.map._target._type);
			// In these areas the target's y is mapped between -50 and -30 and clamped to 0 to 1,
			// and the sky y blends from BOTTOM_Y to TOP_Y. For example, a target y of -40 gives
			// hosei_y 0.5 and a sky y of 29.9.
			if ( (area == Data.eAREA.CAVE_OUT) || (area == Data.eAREA.ISLAND) || (area == Data.eAREA.SECRET) ) {
				float r_y = o.map._target.transform.localPosition.y - RR_BORDER_BOTTOM_Y;

				float hosei_y = r_y / (RR_BORDER_TOP_Y - RR_BORDER_BOTTOM_Y);
				if ( hosei_y > 1f ) {
					hosei_y = 1f;
				} else if ( hosei_y < 0f ) {
					hosei_y = 0f;
				}

				y	= hosei_y*TOP_Y + (1f-hosei_y)*BOTTOM_Y;

			} else if ( o.d.Lateral() == Data.eLATERAL.LL ) {
				float r_y = o.map._target.transform.localPosition.y - RR_BORDER_LL_BOTTOM_Y;	// yから
				float hosei_y = r_y / (RR_BORDER_LL_TOP_Y - RR_BORDER_LL_BOTTOM_Y);
				if ( hosei_y > 1f ) {
					hosei_y = 1f;
				} else if ( hosei_y < 0f ) {
					hosei_y = 0f;
				}

				float h_x = Map.tLATERAL_BORDER[0, focus];
				float r_x = o.map._target.transform.localPosition.x - h_x;		// xも補正
				float hosei_x = r_x / (Map.tLATERAL_BORDER[1, focus]-h_x);

				y	= (hosei_y*TOP_Y + (1f-hosei_y)*BOTTOM_Y) * (1f-hosei_x) + default_y * hosei_x;

			}

			transform.localPosition = new Vector2( m_XR*x + m_XL*(1-x), y );
		}
	}
}
