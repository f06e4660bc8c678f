// Stand-in for the EZ Camera Shake asset: ShakeOnce jolts this object's position, rising over the
// fade-in and dying away over the fade-out, then puts it back where it rested.
using System;
using UnityEngine;

namespace EZCameraShake
{
	public class CameraShaker : MonoBehaviour
	{
		public static CameraShaker Instance;

		private Vector3 restPosition;

		private bool shaking;

		private float magnitude;

		private float roughness;

		private float fadeInTime;

		private float fadeOutTime;

		private float shakeTime;

		private void Awake()
		{
			Instance = this;
		}

		public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			if (!shaking)
			{
				restPosition = transform.position;
			}
			(this.magnitude, this.roughness, this.fadeInTime, this.fadeOutTime) = (magnitude, roughness, fadeInTime, fadeOutTime);
			shakeTime = 0f;
			shaking = true;
		}

		private void Update()
		{
			if (!shaking)
			{
				return;
			}
			shakeTime += Time.deltaTime;
			float strength = shakeTime < fadeInTime ? shakeTime / fadeInTime : 1f - (shakeTime - fadeInTime) / fadeOutTime;
			if (strength <= 0f)
			{
				shaking = false;
				transform.position = restPosition;
				return;
			}
			float jolt = magnitude * strength * 0.01f;
			float phase = shakeTime * roughness;
			transform.position = restPosition with { x = restPosition.x + jolt * MathF.Sin(phase), y = restPosition.y + jolt * MathF.Cos(phase * 1.3f) };
		}
	}
}
