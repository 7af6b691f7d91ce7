/*
 * Runs a scripted startup sequence as a small state machine. Init fills mStateFlow with State
 * objects, and Start enters the first one. Each state decides in EnterState or Update when to call
 * NextState, which leaves the current state and enters the next one in the array. Update forwards
 * each frame to the current state and, on a left click, moves past consecutive states whose
 * CanSkip returns true. The flow built here waits once, waits for locales and sets up the
 * newsletter, then loads levelToLoad through LoadLevelHelper. The other state classes take part
 * only if Init adds them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

	public class LoadLevelAtEndOfFrame : MonoBehaviour
	{
	    /// <summary>
	    /// Scene name passed to LoadLevelHelper.LoadLevel. It is read when StateLoadEndOfFrame is
	    /// entered, so later changes have no effect.
	    /// </summary>
	    public string levelToLoad = string.Empty;
		
	    /// <summary>
	    /// Contract for one step: EnterState runs once when the step becomes current, Update runs
	    /// each frame while it is current, LeaveState runs when it is replaced, and CanSkip tells
	    /// whether a click may move past it.
	    /// </summary>
	    private interface State
	    {
	        void EnterState(LoadLevelAtEndOfFrame eh);
	        void Update(LoadLevelAtEndOfFrame eh);
	        void LeaveState(LoadLevelAtEndOfFrame eh);
	        bool CanSkip(LoadLevelAtEndOfFrame eh);
	    }
	
		/// <summary>
		/// Placeholder that keeps mCurrentState non-null before Start. It does nothing and allows
		/// skipping.
		/// </summary>
		private class StateNull : State
		{
			public StateNull() { }
			public void EnterState(LoadLevelAtEndOfFrame eh) { }
			public void Update(LoadLevelAtEndOfFrame eh) { }
			public void LeaveState(LoadLevelAtEndOfFrame eh) { }
			public bool CanSkip(LoadLevelAtEndOfFrame eh) { return true; }
		}
		
		/// <summary>
		/// Base for steps that act on a scene object found by backgroundName. By default it does
		/// nothing and can be skipped.
		/// </summary>
		private abstract class StateBackground : State
		{
			public StateBackground(string backgroundName)
			{
				this.backgroundName = backgroundName;
			}

			public string backgroundName { get; protected set; }
			public virtual void EnterState(LoadLevelAtEndOfFrame eh) {}
			public virtual void Update(LoadLevelAtEndOfFrame eh) {}
			public virtual void LeaveState(LoadLevelAtEndOfFrame eh) {}
			public virtual bool CanSkip(LoadLevelAtEndOfFrame eh) { return true; }
		}
		
	    /// <summary>
	    /// Fades the background from black to white over fadeTime seconds, then advances.
	    /// </summary>
	    private class StateFadeIn : StateBackground 
	    {
	        private float fadeTime;
	        private Timer splashScreenTimer = new Timer();
	
			public StateFadeIn(string backgroundName, float fadeTime) : base(backgroundName)
	        {
	            this.fadeTime = fadeTime;
	        }
	
	        #region state_thing
	
	        public override void EnterState(LoadLevelAtEndOfFrame eh)
	        {
	            GameObject go = GameObject.Find(backgroundName);
	
	            Vector3 pos = go.transform.position;
	            // Sets the background's z to -101, the same depth StateDisplay and StateFadeOut
	            // use.
	            pos.z = -101;
	            go.transform.position = pos;
	
	            go.renderer.material.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
	            splashScreenTimer.resetTime();
	            splashScreenTimer.startTime();
	        }
	
	        public override void Update(LoadLevelAtEndOfFrame eh)
	        {
	            splashScreenTimer.Update();
				
	            // The grey level is elapsed time divided by fadeTime, capped at 1. With fadeTime 2
	            // and 0.5 s elapsed, the colour is 0.25 grey; from 2 s on it stays white.
	            float percent = Mathf.Min(splashScreenTimer.getTime() / fadeTime, 1.0f);
	            GameObject go = GameObject.Find(backgroundName);
	            go.renderer.material.color = new Color(percent, percent, percent, 1.0f);
	            // Advancing needs time strictly above fadeTime, and full white has already been
	            // set in this same call before the state changes.
	            if (splashScreenTimer.getTime() > fadeTime)
	                eh.NextState();
	        }

	        #endregion
		}
		
		/// <summary>
		/// On entry, starts the 3:2 movie through WSMovieBindings and advances at once, without
		/// waiting for it to finish.
		/// </summary>
		private class StatePlayMovie : State
		{
			public StatePlayMovie(string movie_4_3, string movie_3_2, string movie_3_2_LowDef)
			{
				this.movie_4_3 = movie_4_3;
				this.movie_3_2 = movie_3_2;
				this.movie_3_2_LowDef = movie_3_2_LowDef;
			}
			
			private string movie_4_3;
			private string movie_3_2;
			private string movie_3_2_LowDef;
			
	        public void EnterState(LoadLevelAtEndOfFrame eh)
	        {
				WSMovieBindings.PlayMovie( movie_3_2 );
				eh.NextState ();
	        }
	
	        public void Update(LoadLevelAtEndOfFrame eh)
	        {
	        }
	
	        public void LeaveState(LoadLevelAtEndOfFrame eh)
	        {
	
	        }
	
			public bool CanSkip(LoadLevelAtEndOfFrame eh)
			{
				return true;
			}
		}
		
	    /// <summary>
	    /// Shows the background at full white for displayDuration seconds, or longer in fullscreen.
	    /// </summary>
	    private class StateDisplay : StateBackground 
	    {
	        private float displayDuration;
	        private float waitLongerDurationOnFullscreen;
	        private Timer splashScreenTimer = new Timer();

			public StateDisplay(string backgroundName, float displayDuration) : base(backgroundName)
	        {
	            this.displayDuration = displayDuration;
	        }

	        /// <summary>
	        /// Adds waitLongerDurationOnFullscreen to the wait whenever Screen.fullScreen is true.
	        /// The two-argument constructor leaves it at 0.
	        /// </summary>
	        public StateDisplay(string backgroundName, float displayDuration, float waitLongerDurationOnFullscreen) : base(backgroundName)
	        {
	            this.displayDuration = displayDuration;
	            this.waitLongerDurationOnFullscreen = waitLongerDurationOnFullscreen;
	        }
	
	        public override void EnterState(LoadLevelAtEndOfFrame eh)
	        {
	            GameObject go = GameObject.Find(backgroundName);

	            Vector3 pos = go.transform.position;
	            pos.z = -101;
	            go.transform.position = pos;

	            go.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	            splashScreenTimer.resetTime();
	            splashScreenTimer.startTime();
	        }
	
	        public override void Update(LoadLevelAtEndOfFrame eh)
	        {
	            splashScreenTimer.Update();
	            // Example: displayDuration 3 and an extra 1 wait 4 s in fullscreen and 3 s
	            // windowed. The test runs each frame, so toggling fullscreen moves the deadline.
	            if (splashScreenTimer.getTime() > displayDuration + (Screen.fullScreen ? waitLongerDurationOnFullscreen : 0.0f))
	                eh.NextState();
	        }
	    }
		
	    /// <summary>
	    /// Disables the background's renderer and advances in the same call. The object itself is
	    /// kept.
	    /// </summary>
	    private class StateHide : StateBackground 
	    {
			public StateHide(string backgroundName) : base(backgroundName)
	        {
	        }

	        public override void EnterState(LoadLevelAtEndOfFrame eh)
	        {
	            GameObject go = GameObject.Find(backgroundName);
	            go.renderer.enabled = false;
	            eh.NextState();
	        }
	    }
		
	    /// <summary>
	    /// Mirror of StateFadeIn: it fades white to black over fadeTime, then destroys the
	    /// background object when the state is left.
	    /// </summary>
	    private class StateFadeOut : StateBackground 
	    {
	        private float fadeTime;
	        private Timer splashScreenTimer = new Timer();

			public StateFadeOut(string backgroundName, float fadeTime) : base(backgroundName)
	        {
	            this.fadeTime = fadeTime;
	        }
	
	        #region state_thing

	        public override void EnterState(LoadLevelAtEndOfFrame eh)
	        {
	            GameObject go = GameObject.Find(backgroundName);

	            Vector3 pos = go.transform.position;
	            pos.z = -101;
	            go.transform.position = pos;

	            go.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	            splashScreenTimer.resetTime();
	            splashScreenTimer.startTime();
	        }
	
	        public override void Update(LoadLevelAtEndOfFrame eh)
	        {
	            splashScreenTimer.Update();
	            float percent = Mathf.Min(splashScreenTimer.getTime() / fadeTime, 1.0f);
	            // Inverts the ramp. With fadeTime 2 and 0.5 s elapsed the colour is 0.75 grey,
	            // reaching black at 2 s.
	            percent = 1.0f - percent;
	
	            GameObject go = GameObject.Find(backgroundName);
	            go.renderer.material.color = new Color(percent, percent, percent, 1.0f);
	            if (splashScreenTimer.getTime() > fadeTime)
	                eh.NextState();
	        }
	        /// <summary>
	        /// Runs while the following state is being entered, so the background is destroyed only
	        /// after the fade has ended.
	        /// </summary>
	        public override void LeaveState(LoadLevelAtEndOfFrame eh)
	        {
	            GameObject go = GameObject.Find(backgroundName);
	            Destroy(go);
	        }

	        #endregion
	    }

	    /// <summary>
	    /// Final step of the flow built by Init. It loads levelToLoad after a short delay and
	    /// cannot be skipped.
	    /// </summary>
	    private class StateLoadEndOfFrame : State 
	    {
	        private string levelToLoad;

			public StateLoadEndOfFrame()
	        {
	        }
	
	        #region state_thing
	        /// <summary>
	        /// Waits 0.25 s of scaled time, shows the localized ACTIVITY_VIEW text in the activity
	        /// view, and then asks LoadLevelHelper to load the level.
	        /// </summary>
	        private IEnumerator loadEndNextFrame()
	        {
	            yield return new WaitForSeconds(0.25f);
				EtceteraWrapper.showActivityView(LocalizationManager.GetLocalizedText("ACTIVITY_VIEW").str, true);

	            LoadLevelHelper.LoadLevel(levelToLoad);
	        }
	
	        public void EnterState(LoadLevelAtEndOfFrame eh)
	        {
	            // Copies eh.levelToLoad now. The coroutine is started on eh because this state is
	            // a plain class, not a MonoBehaviour, and cannot host coroutines itself.
	            levelToLoad = eh.levelToLoad;
	
	            eh.StartCoroutine(loadEndNextFrame());
	        }
	
	        public void Update(LoadLevelAtEndOfFrame eh)
	        {
	        }
	
	        public void LeaveState(LoadLevelAtEndOfFrame eh)
	        {
	        }
					
			public bool CanSkip(LoadLevelAtEndOfFrame eh)
			{
				return false;
			}

	        #endregion
	    }

		/// <summary>
		/// Holds the flow until OrientationBinding reports an application orientation other than
		/// Portrait. It cannot be skipped.
		/// </summary>
		private class StateWaitForAppropriateRotation : State
		{
			public StateWaitForAppropriateRotation()
			{
			}
			
			public void EnterState(LoadLevelAtEndOfFrame eh)
			{
			}
			
			public void Update(LoadLevelAtEndOfFrame eh)
			{
		        if(OrientationBinding.applicationOrientation != DeviceOrientation.Portrait ) 
		        {
					eh.NextState();
		        }
			}
			public void LeaveState(LoadLevelAtEndOfFrame eh)
			{
			}
			
			public bool CanSkip(LoadLevelAtEndOfFrame eh)
			{
				return false;
			}
		}

    	/// <summary>
    	/// Initializes BFGDashboardBinding unless BFGConfig.AppleDemoBuild or
    	/// ConfigSwitcher.WIP.IsDisableUnstableBFGCode is true. It advances immediately in either
    	/// case.
    	/// </summary>
    	private class StateDisplayDashboard : State
		{
			public StateDisplayDashboard()
			{
			}
			
			public void EnterState(LoadLevelAtEndOfFrame eh)
			{
                if (!BFGConfig.AppleDemoBuild && !ConfigSwitcher.WIP.IsDisableUnstableBFGCode)
                {
				    BFGDashboardBinding.Init();	
                }
				eh.NextState();
			}
			
			public void Update(LoadLevelAtEndOfFrame eh)
			{
			}
			
			public void LeaveState(LoadLevelAtEndOfFrame eh)
			{
			}

			public bool CanSkip(LoadLevelAtEndOfFrame eh)
			{
				return false;
			}
		}

		/// <summary>
		/// A plain delay of duration seconds, measured by a Timer that Update advances each frame.
		/// </summary>
		private class StateWait : State
		{
			private float duration;
			private Timer splashScreenTimer = new Timer();
			
			public StateWait(float duration)
			{
				this.duration = duration;
			}

			#region state_thing
			
			public void EnterState(LoadLevelAtEndOfFrame eh)
			{
	            splashScreenTimer.resetTime();
	            splashScreenTimer.startTime();
			}
			
			public void Update(LoadLevelAtEndOfFrame eh)
			{
	            splashScreenTimer.Update();
	            // The comparison is strict. With duration 0, as in Init, the flow moves on at the
	            // first Update where the timer reports more than zero elapsed.
	            if (splashScreenTimer.getTime() > duration)
					eh.NextState();
			}
			public void LeaveState(LoadLevelAtEndOfFrame eh)
			{	
			}
			
			public bool CanSkip(LoadLevelAtEndOfFrame eh)
			{
				return false;
			}

			#endregion
		}

		/// <summary>
		/// Polls LocalizationManager each frame and advances once locales are ready.
		/// </summary>
		private class StateWaitForLocales : State
		{
			public StateWaitForLocales()
			{
			}

			public void EnterState(LoadLevelAtEndOfFrame eh)
			{
			}
			
			public void Update(LoadLevelAtEndOfFrame eh)
			{
				// Newsletter setup has to come after this check because every text it passes is
				// fetched from LocalizationManager.
				if( LocalizationManager.IsLocaleInitialized() )
				{
					InitNewsLetter();
					eh.NextState();
				}
			}
			public void LeaveState(LoadLevelAtEndOfFrame eh)
			{
			}
			
			public bool CanSkip(LoadLevelAtEndOfFrame eh)
			{
				return false;
			}
			
			/// <summary>
			/// Fills Newsletter.Locales with the subscribe dialog texts and the invalid-email alert
			/// texts, then passes them to Newsletter.Init.
			/// </summary>
			private void InitNewsLetter()
			{
				Newsletter.Locales	newsLetterLoc = new Newsletter.Locales();
				newsLetterLoc.SubscribeTitle = LocalizationManager.GetLocalizedText("NEWSLETTER_SUBSCRIBE_TITLE").str;
				newsLetterLoc.SubscribeMessage = LocalizationManager.GetLocalizedText("NEWSLETTER_SUBSCRIBE_MESSAGE").str;
				newsLetterLoc.SubscribePositiveButton = LocalizationManager.GetLocalizedText("NEWSLETTER_SUBSCRIBE_POSITIVE_BUTTON").str;
				newsLetterLoc.SubscribeNegativeButton = LocalizationManager.GetLocalizedText("NEWSLETTER_SUBSCRIBE_NEGATIVE_BUTTON").str;
				
				newsLetterLoc.InvalidEmailTitle = LocalizationManager.GetLocalizedText("NEWSLETTER_INVALID_EMAIL_TITLE").str;
				newsLetterLoc.InvalidEmailMessage = LocalizationManager.GetLocalizedText("NEWSLETTER_INVALID_EMAIL_MESSAGE").str;
				newsLetterLoc.InvalidEmailButtonTitle = LocalizationManager.GetLocalizedText("NEWSLETTER_INVALID_EMAIL_BUTTON").str;

				Newsletter.Init(newsLetterLoc);
			}
		}
		
	    /// <summary>
	    /// Loads a splash texture asynchronously and turns it into a SplashScreen object named
	    /// after the texture.
	    /// </summary>
	    private class StateWaitForSplashScreen : State 
	    {
	        private string textureName;
	        private WWW textureWWW;
	
	        public StateWaitForSplashScreen(string textureName)
	        {
	            this.textureName = textureName;
	        }

	        #region state_thing

	        public void EnterState(LoadLevelAtEndOfFrame eh)
	        {
	            // The request starts on entry. Update polls isDone each frame, so nothing blocks
	            // while the texture loads.
	            textureWWW = ExternalData.LoadAsyncWWW(textureName);
	        }
	
	        public void Update(LoadLevelAtEndOfFrame eh)
	        {
	            if (textureWWW.isDone)
	            {
	                GameObject go = Instantiate(AssetLoader.Load<GameObject>("Prefabs/SplashScreen")) as GameObject;
	                // Background states later pass this name to GameObject.Find, so their
	                // backgroundName must equal textureName.
	                go.name = textureName;
	                go.renderer.material.mainTexture = textureWWW.texture;
	                if( PlatformConfig.IsiPhoneiPod )
	                {
	                	// Uses a fixed 960×640 scale on iPhone and iPod. On other devices the
	                	// prefab's own scale is kept.
	                	go.transform.localScale = new Vector3(960f, 640f, 1.0f);
	                }

	                eh.NextState();
	            }
	        }
	
	        public void LeaveState(LoadLevelAtEndOfFrame eh)
	        {
	        }

			public bool CanSkip(LoadLevelAtEndOfFrame eh)
			{
				return false;
			}

	        #endregion
	
	    }
	
	    /// <summary>
	    /// Starts as StateNull, so Update and ChangeState have a state to call before the flow
	    /// begins.
	    /// </summary>
	    private State mCurrentState = new StateNull();
		
	    /// <summary>
	    /// Index of the next entry of mStateFlow to enter, not of the current one. It stops growing
	    /// at mStateFlow.Length.
	    /// </summary>
	    private int CurrentIndex = 0;
		
	    /// <summary>
	    /// Ordered steps built by Init. It must be filled before the first NextState call.
	    /// </summary>
	    private State[] mStateFlow;
	
	    /// <summary>
	    /// Leaves the old state before entering the new one. The null checks let either of them be
	    /// null.
	    /// </summary>
	    private void ChangeState(State newState)
	    {
	        if (mCurrentState != null)
				mCurrentState.LeaveState(this);
	        // Assigning before EnterState matters. States such as StateHide call NextState from
	        // inside EnterState, and the nested ChangeState must then leave this new state, not
	        // the previous one.
	        mCurrentState = newState;
	        if (mCurrentState != null)
				mCurrentState.EnterState(this);
	    }
	
	    /// <summary>
	    /// Past the last entry this does nothing, so the last state stays current.
	    /// </summary>
	    private void NextState()
	    {
	        if (CurrentIndex < mStateFlow.Length)
	            ChangeState(mStateFlow[CurrentIndex++]);
	    }
	
	    /// <summary>
	    /// Builds the sequence: a zero-length wait, the locale wait with newsletter setup, then the
	    /// level load.
	    /// </summary>
	    void Init()
	    {
			List<State>	states = new List<State>();

            states.Add(new StateWait( 0.0f ));
			states.Add(new StateWaitForLocales());
	        states.Add(new StateLoadEndOfFrame());
	
	        mStateFlow = states.ToArray();
	    }

        // Use this for initialization
        
        void Start()
        {
            // Init must run first because NextState reads mStateFlow. NextState then enters index
            // 0 and moves CurrentIndex to 1.
            Init();
            NextState();
        }

        /// <summary>
        /// Enables click-to-skip in Update. Nothing in this class changes it.
        /// </summary>
        private bool endOnClick = true;
	    // Update is called once per frame
	    void Update()
	    {
	        // The current state updates before the click check, so it may already have advanced
	        // during this frame.
	        mCurrentState.Update(this);

			// GetMouseButtonDown(0) is true only on the frame the left button goes down, so one
			// click starts one skip pass. With the flow from Init, none of the three states can be
			// skipped, so clicks have no effect.
			if(endOnClick && Input.GetMouseButtonDown(0) && mCurrentState.CanSkip(this) )
			{
				// Keeps advancing until it reaches a state whose CanSkip is false. This passes
				// over a run of skippable states, such as fades and displays, in one click.
				while(mCurrentState.CanSkip(this))
					NextState();
			}
	    }
	}
