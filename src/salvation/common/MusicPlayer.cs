using UnityEngine;

namespace com.selredor.salvation.common
{
	/// <summary>
	/// Plays the background music from Resources "Music/". One player is made on first use and
	/// kept across scenes.
	/// </summary>
	public class MusicPlayer : MonoBehaviour
	{
		/// <summary>
		/// 音乐
		/// </summary>
		public enum MUSIC
		{
			UIMusic,
			Chapter_1_TitleFilmMusic
		}

		/// <summary>
		/// 单例
		/// </summary>
		private static MusicPlayer _Instance;
		/// <summary>
		/// 音源
		/// </summary>
		private AudioSource _AudioSource;

		/// <summary>
		/// 单例, made with its AudioSource at volume 0.5 on first use
		/// </summary>
		public static MusicPlayer Instance
		{
			get
			{
				if (_Instance == null)
				{
					GameObject player = new GameObject("MusicPlayer");
					DontDestroyOnLoad(player);
					_Instance = player.AddComponent<MusicPlayer>();
					_Instance._AudioSource = player.AddComponent<AudioSource>();
					_Instance._AudioSource.volume = 0.5f;
				}
				return _Instance;
			}
		}

		/// <summary>
		/// 播放音乐. A tune that is already playing goes on.
		/// </summary>
		/// <param name="music">音乐</param>
		public void Play(MUSIC music)
		{
			if (_AudioSource.clip != null && _AudioSource.clip.name == music.ToString())
			{
				return;
			}
			_AudioSource.clip = Resources.Load<AudioClip>("Music/" + music);
			_AudioSource.Play();
		}

		/// <summary>
		/// 改变音量
		/// </summary>
		/// <param name="volume">音量</param>
		public void ChangeVolume(float volume)
		{
			_AudioSource.volume = volume;
		}
	}
}
