/*
 * Fills a UI Image as a health bar (polled every 0.3 s) or a countdown bar, loading SceneFailed
 * when either runs out, and plays attached audio on hits.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class control : MonoBehaviour
{
	public bool HealthSlider = false;
	public bool TimeSlider = false;
	public float TimeLength = 0F;
	public string SceneFailed;
	public string SceneSuccess;
	public float Damage = 10;
	[NonSerialized]
	float TimeMax = 0F;
	[NonSerialized]
	float TimeCurrent = 0F;

	public IEnumerator Start()
	{
		TimeMax = TimeLength;
		TimeCurrent = Time.time;
		if (HealthSlider)
		{
			while (true)
			{
				((Image)GetComponent(typeof(Image))).fillAmount = player.health / 100;
				if (player.health <= 0)
				{
					// A stored clover is spent to refill health instead of failing.
					if (PlayerPrefs.GetFloat("clover") > 0)
					{
						player.health = 100;
						PlayerPrefs.SetFloat("clover", PlayerPrefs.GetFloat("clover") - 1);
					}
					else
					{
						Application.LoadLevel(SceneFailed);
					}
				}
				yield return new WaitForSeconds(0.3F);
			}
		}
	}

	public void FixedUpdate()
	{
		if (TimeSlider)
		{
			// Remaining time is the start length minus seconds since Start; e.g. TimeMax 30 after
			// 12 s gives 18, fill 0.6.
			TimeLength = TimeMax - (Time.time - TimeCurrent);
			((Image)GetComponent(typeof(Image))).fillAmount = TimeLength / TimeMax;
			if (TimeLength <= 0)
			{
				Application.LoadLevel(SceneFailed);
			}
		}
	}

	public void PlayerGettingHit()
	{
		// Helmet and armor values trim damage slightly; e.g. Damage 10 with both 0 gives 9.96.
		player.health -= Damage - Damage * .8f * (PlayerPrefs.GetFloat("helmet") + PlayerPrefs.GetFloat("armor") + 1) / (200);
		if (audio)
		{
			audio.Play();
		}
	}

	public void playSound()
	{
		if (audio)
		{
			audio.Play();
		}
	}
}
