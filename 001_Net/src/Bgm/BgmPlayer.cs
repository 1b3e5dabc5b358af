/*
 * Starts the configured track through the BGM manager as soon as this object awakes.
 */
using UnityEngine;
using Utility;

namespace Bgm
{
	public class BgmPlayer : MonoBehaviour 
	{
		[SerializeField]
		private string _path = null;

		private void Awake()
		{
			BgmManager.Instance.Play(_path);
		}
	}
}
