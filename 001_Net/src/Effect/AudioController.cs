/*
 * Plays a group of sounds as one effect. InitAudio resets the timer and builds one AudioEntity per
 * AudioMutation, or a single random one when RandomPlay is set, then raises OnStartAudio. Each
 * frame Update passes the frame time to UpdateByTime, which scales it by the current speed, checks
 * whether the effect has ended, and otherwise forwards the scaled time to every entity.
 * FinishAudio detaches the entities, clears the playing flag and raises OnFinishAudio. The playing
 * flag, shared with Pause and Resume, gates both updating and finishing.
 */
using System.Collections.Generic;
using UnityEngine;
using Audio;

namespace Effect
{
	public class AudioController : MonoBehaviour, IController
	{
		public delegate void OnStartAudioDelegate( AudioController ec );
		public delegate void OnFinishAudioDelegate( AudioController ec );
		public event OnStartAudioDelegate OnStartAudio;
		public event OnFinishAudioDelegate OnFinishAudio;

		private int _serial = 0;
		private bool _isPlaying = false;
		private float _elapsedTime = 0.0f;
		private List<AudioEntity> _audioList = new List<AudioEntity>();
		private float _currentSpeed = 1.0f;

		public float PlayTime = 0.0f;
		public float IgnoreDuplicateTime = 0.0f;
		public bool DetachWhenFinish = true;
		public bool RandomPlay = false;

		public List<AudioMutation> AudioMutationList = new List<AudioMutation>();

		public bool IsPlaying { get { return _isPlaying; } }
		public int Serial { get { return _serial; } }
		public float ElapsedTime { get { return _elapsedTime; } }

		void Update()
		{
			UpdateByTime( Time.deltaTime );
		}

		public void Detach()
		{
			this.FinishAudio( true );
		}
		public void Attach( GameObject target )
		{
			for ( int i = 0; i < _audioList.Count; ++i )
			{
				AudioEntity ae = _audioList[i];
				if ( ae == null )
				{
					// RemoveAt(i--) steps the index back so the entry shifted into slot i is not
					// skipped; destroyed entities compare equal to null here.
					_audioList.RemoveAt( i-- );
					continue;
				}

				ae.Attach( target );
			}
		}
		public void Attach( Vector3 worldPos )
		{
			for ( int i = 0; i < _audioList.Count; ++i )
			{
				AudioEntity ae = _audioList[i];
				if ( ae == null )
				{
					_audioList.RemoveAt( i-- );
					continue;
				}

				ae.Attach( worldPos );
			}
		}

		public void SetSpeed( float speed )
		{
			_currentSpeed = speed;

			for ( int i = 0; i < _audioList.Count; ++i )
			{
				AudioEntity ae = _audioList[i];
				if ( ae == null )
				{
					_audioList.RemoveAt( i-- );
					continue;
				}

				ae.SetSpeed( speed );
			}
		}

		public void InitAudio( int serial )
		{
			this._serial = serial;
			this._isPlaying = true;
			this._elapsedTime = 0.0f;

			_audioList.Clear();

			if ( RandomPlay && AudioMutationList.Count > 0 )
			{
				// The int overload of Random.Range excludes the upper bound, so with 3 mutations
				// the index is 0, 1 or 2.
				int random = Random.Range( 0, AudioMutationList.Count );
				this.InitEntity( this.AudioMutationList[random] );
			}
			else
			{
				for ( int i = 0; i < AudioMutationList.Count; ++i )
				{
					AudioMutation mutation = AudioMutationList[i];
					this.InitEntity( mutation );
				}	
			}

			if ( OnStartAudio != null )
				OnStartAudio( this );
		}

		private void InitEntity( AudioMutation mutation )
		{
			if ( mutation == null )
				return;

			// The new object is created at the scene root, not under this one; Attach decides
			// where each entity sounds.
			GameObject gobj = new GameObject( gameObject.name + "_Audio" );
			AudioEntity ae = gobj.AddComponent<AudioEntity>();
			ae.Init( mutation );
			_audioList.Add( ae );
		}

		/// <summary>
		/// Elapsed time is scaled by _currentSpeed, which SetSpeed sets along with the entities'
		/// speed.
		/// </summary>
		public void UpdateByTime( float realDelta )
		{
			if ( !_isPlaying )
				return;

			float delta = realDelta * _currentSpeed;
			
			_elapsedTime += delta;

			// The end check runs before entities are updated, so on the finishing frame they get
			// no time. With PlayTime 2, elapsed 1.9 and delta 0.2, elapsed becomes 2.1 and the
			// effect finishes.
			if ( CheckEnded() )
			{
				FinishAudio( false );
				return;	
			}

			for ( int i = 0; i < _audioList.Count; ++i )
			{
				AudioEntity ae = _audioList[i];
				if ( ae == null )
					continue;

				ae.UpdateAudio( delta );
			}
		}

		/// <summary>
		/// A PlayTime of zero or less ends only once every entry compares null, meaning all
		/// entities were destroyed. An empty list ends on the first update.
		/// </summary>
		private bool CheckEnded()
		{
			// PlayTime 0 이하는 모두 종료나 Force 종료가 오기 전까지 무한히 재생됨.
			if ( PlayTime <= 0.0f )
			{
				// 강종까지 모든 하위 Sfx들이 끝나면 종료.
				for ( int i = 0; i < _audioList.Count; ++i )
				{
					if ( _audioList[i] != null )
						return false;
				}

				return true;
			}
			// 전체 시간이 되면 종료
			else if ( PlayTime > 0.0f )
			{
				if ( _elapsedTime >= PlayTime )
					return true;
			}

			return false;
		}

		public void FinishAudio( bool force )
		{
			// The early return means repeated calls raise OnFinishAudio only once per InitAudio.
			// The entity list is kept after detaching.
			if ( !_isPlaying )
				return;

			for ( int i = 0; i < _audioList.Count; ++i )
			{
				if ( _audioList[i] == null )
					continue;

				_audioList[i].Detach();
			}

			_elapsedTime = 0.0f;
			_isPlaying = false;

			if ( OnFinishAudio != null )
				OnFinishAudio( this );
		}

		public void Pause()
		{
			// Clearing the flag also stops UpdateByTime from advancing elapsed time until Resume.
			_isPlaying = false;
			for ( int i = 0; i < _audioList.Count; ++i )
			{
				if ( _audioList[i] == null )
					continue;
				
				_audioList[i].Pause();
			}
		}
		public void Resume()
		{
			_isPlaying = true;
			for ( int i = 0; i < _audioList.Count; ++i )
			{
				if ( _audioList[i] == null )
					continue;

				_audioList[i].Resume();
			}
		}
	}
}
