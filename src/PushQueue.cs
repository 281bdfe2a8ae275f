using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PushQueue : HudElement
{
	[System.NonSerialized] static PushQueue _INSTANCE;
	
	public	   bool			   isInfinite = false;
	private    TextMesh		   _textMesh;
	public	   GameObject	   pushesText;
	public	   GameObject 	   PushQueuePrefab;
	public     GameObject[]    queueAnchors;
	public	   Array		   clips		= new Array();
	
	private    Game 		   _game;
	private	   GameObject 	   _clipContainer;
	private	   Array 		   _queue		= new Array();
	private	   List<ShiftCommand> _shiftQueue = new List<ShiftCommand>();
	
	
	/**
	 * Visual settings
	 */
	
	private bool  _isBlurred 	 = false;
	private bool  _isMovingLeft  = true;
	private float _ratchetSpeed;

	public virtual void Awake ()
	{
		if(!_INSTANCE) _INSTANCE = this;
		
		_textMesh = pushesText.GetComponent<TextMesh>();
		
		// get game reference
		_game = GameObject.Find("/Game").GetComponent<Game>();
		
		// create clip container
		_clipContainer = new GameObject("Clips");
		_clipContainer.transform.parent = transform;
	}
	
	public virtual void Start()
	{
		// poll shift queue
		StartCoroutine(PollShiftQueue());
	}
	
	/**
	 * Clear shift queue and clips list
	 */
	public virtual void Clear()
	{
		// clear shift queue
		_shiftQueue.Clear();
		
		// clear push queue
		_queue.Clear();
		
		// clear clips
		clips = new Array();
		
		// Each clip is pooled if the pool takes it, otherwise destroyed; the container is then
		// replaced so no stray children remain.
		foreach (Transform clip in _clipContainer.transform)
		{
			bool pooled = ObjectPool.instance.PoolObject (clip.gameObject);
			
			if(!pooled)
			{
				Destroy(clip.gameObject);
			}
		}
		
		// remove clip container
		Destroy(_clipContainer);
		
		// create clip container
		_clipContainer = new GameObject("Clips");
		_clipContainer.transform.parent = transform;
	}
	
	/**
	 * check frequently to see if the queue should shift
	 */
	public virtual IEnumerator PollShiftQueue()
	{
		while(true)
		{
			if(_shiftQueue.Count > 0)
			{
				ShiftCommand command = _shiftQueue[0];
				
				if(command.type == ShiftCommandType.UNSHIFT)
				{
					UnshiftClip(command.queueData);
				}
				else
				{
					ShiftClip ();
				}
				
				// The command stays at the head of the list while its animation runs, so
				// ratchetSpeed still counts it when the backlog size is measured.
				yield return new WaitForSeconds(ratchetSpeed);
				
				// Removed only after the wait, so commands added meanwhile queue behind it and
				// play strictly in order; a Clear during the wait has removed it already.
				_shiftQueue.Remove(command);
			}
			
			// Yield every frame even when idle, so this endless loop never blocks the main thread.
			yield return null;
		}
	}

	/**
	 * Generate Queue
	 */
	public virtual void Generate(int amount)
	{
		for(int i = 0; i < amount; i++)
		{
			UnshiftGem();
		}
		
		// Refreshes the "N PUSHES" label; leaves it blank when isInfinite is set.
		count = _queue.length;
	}
	
	public virtual void Regenerate()
	{
		// cache length
		int l = length;
		
		// clear output
		_queue.length = 0;
		
		// regenerate
		Generate(l);
	}
	
	/**
	 * Update visuals
	 */
	public virtual void UpdateColors()
	{
		foreach (GameObject clip in clips)
		{
			clip.SendMessage("UpdateColor");
		}
	}
	
	/**
	 * Push a gem onto the queue
	 */
	public virtual void PushGem()
	{
		/**
		 * Generate a gem
		 */
		
		var color = GetRandomColor();
		var isBonus = GetRandomBonus();
		
		_queue.Push(
			new QueueData(
				GemType.NORMAL,
				color,
				isBonus
			)
		);
		
		count = _queue.length;
	}
	
	/**
	 * Push a gem onto the queue with pre-defined options
	 */
	public virtual void PushGem(QueueData data)
	{
		_queue.Push(data);
		count = _queue.length;
	}

	
	/**
	 * Insert a gem onto the queue
	 */
	public virtual void UnshiftGem()
	{
		/**
		 * Generate a gem
		 */
		
		var color = GetRandomColor();
		var isBonus = GetRandomBonus();
		
		var queueData =	new QueueData(
				GemType.NORMAL,
				color,
				isBonus
			);
		
		UnshiftGem(queueData);
	}
	
	
	/**
	 * Insert a gem onto the queue
	 */
	public virtual void UnshiftGem(QueueData queueData)
	{
		_queue.Unshift(queueData);
		
		_shiftQueue.Add(
			new ShiftCommand(
				ShiftCommandType.UNSHIFT,
				queueData
			)
		);
		
		count = _queue.length;
	}
	
	/**
	 * Visually insert a new clip into the front of the queue
	 * every clip's position updates to the next position
	 * the last clip is removed, and ideally added back into the pool
	 */
	public virtual void UnshiftClip(QueueData queueData)
	{
		isMovingLeft = false;
		// Blur only kicks in at fast ratchet speeds, that is when the backlog is large enough to
		// push the interval below 0.1s.
		isBlurred = ratchetSpeed < 0.1f;
		
		GenericAnchor anchor = null;
		PushQueueGem gem = null;
		
		GameObject c = ObjectPool.instance.GetObjectForType("PushQueueGem", false);
		c.transform.parent = _clipContainer.transform;
		gem = c.GetComponent(typeof(PushQueueGem)) as PushQueueGem;
		
		gem.queue = this;
		
		gem.isBlurred = _isBlurred;
		gem.isMovingLeft = _isMovingLeft;
		gem.SetQueueData(queueData);
		
		anchor = queueAnchors[0].GetComponent(typeof(GenericAnchor)) as GenericAnchor;
		// The new clip snaps to anchor 0 first, then the loop below slides every clip, itself
		// included, one anchor to the right.
		gem.SetAnchor(anchor, true);
		
		clips.Unshift(c);
		
		for (int i = 0; i < queueAnchors.Length-1; i++) {
			if (i < clips.length)
			{
				GameObject clip		= clips[i] as GameObject;
				// Marks the clip heading for the last anchor, which is the one moving off the
				// visible queue.
				bool isLast			= (i+1) == queueAnchors.Length-1;
				
				anchor = queueAnchors[i+1].GetComponent(typeof(GenericAnchor)) as GenericAnchor;
				gem = clip.GetComponent<PushQueueGem>();
				
				gem.GoToAnchor(anchor, isLast);
			}
		}
		
		// Keeps at most queueAnchors.Length-2 live clips; the first and last anchors are
		// off-screen entry and exit points. E.g. 7 anchors give 5 clips.
		while(clips.length > queueAnchors.Length-2)
		{
			clips.Pop();
		}
	}
	
	
	/**
	 * Visually update clips position from back to font
	 * every clip's position updates to the prev position
	 * the last clip is removed, and ideally added back into the pool
	 */
	public virtual void ShiftClip()
	{
		isMovingLeft = true;
		isBlurred = ratchetSpeed < 0.1f;
		
		GenericAnchor anchor = null;
		PushQueueGem gem = null;
		
		// A new clip enters at the far end only if the data queue reaches the last visible slot,
		// index queueAnchors.Length-3.
		if(_queue.length >= queueAnchors.Length - 2)
		{
			QueueData queueData = (QueueData)_queue[queueAnchors.Length - 3];
			
			GameObject c = ObjectPool.instance.GetObjectForType("PushQueueGem", false);
			c.transform.parent = _clipContainer.transform;
			gem = c.GetComponent(typeof(PushQueueGem)) as PushQueueGem;
			
			gem.queue = this;
			
			gem.isBlurred = _isBlurred;
			gem.isMovingLeft = _isMovingLeft;
			gem.SetQueueData(queueData);
			
			anchor = queueAnchors[queueAnchors.Length-1].GetComponent(typeof(GenericAnchor)) as GenericAnchor;
			gem.SetAnchor(anchor, true);
			
			clips.Push(c);
		}
		
		// Each clip slides to anchor i, one slot to the left; clip 0 goes to the off-screen anchor
		// 0.
		for (int i = 0; i < clips.length; i++) {
			GameObject clip	= clips[i] as GameObject;
			bool isFirst	= i == 0;
			
			anchor = queueAnchors[i].GetComponent(typeof(GenericAnchor)) as GenericAnchor;
			gem = clip.GetComponent<PushQueueGem>();
			
			gem.GoToAnchor(anchor, isFirst);
		}
		
		// if there are too many clips in visual queue, or if the visual queue is larger than the gem queue
		// we need to dump the clips
		while(clips.length > queueAnchors.Length-2 || clips.length > _queue.length)
		{
			clips.Shift();
		}	
	}
	
	/**
	 * Property accessors
	 */
	public virtual int GetRandomColor()
	{
		return _game.GetRandomColor();	
	}
	
	public virtual bool GetRandomBonus()
	{
		return _game.GetRandomBonus();
	}
	
	
	// count set
	public virtual object count
	{
		set
		{
			// The value is boxed as object, so it is concatenated with its ToString form.
			_textMesh.text =
				(!isInfinite)
					? value + " PUSHES"
					: "";
		}
	}
	
	// queue length
	public virtual int length
	{
		get
		{
			return _queue.length;
		}
		set
		{
			// Growing appends only the difference; shrinking clears and regenerates, so every
			// existing entry is replaced.
			if(value >= _queue.length)
			{
				var addAmount = value - _queue.length;
				Generate(addAmount);
			}
			else
			{
				_queue.Clear();
				Generate(value);
			}
		}
	}
	
	/// <summary>
	/// This getter has side effects: it dequeues the front gem and schedules a visual shift. Read
	/// it once per push. On an empty queue the cast gets null.
	/// </summary>
	public virtual QueueData nextGemParams
	{
		get
		{
			// mark a shift command
			_shiftQueue.Add(new ShiftCommand(ShiftCommandType.SHIFT, null));
			
			// shift the queue
			var queueData = (QueueData)_queue.Shift();
			
			count = _queue.length;
			
			return queueData;
		}
	}
	
	// current color get
	public virtual Color currentColor
	{
		get
		{
			// Assumes the queue is not empty; color is an index into the current palette.
			var queueData = (QueueData)_queue[0];
			return Palettes.instance.currentPalette.colors[queueData.color];
		}
	}
	
	// is blurred set
	public virtual object isBlurred
	{
		set
		{
			// Clips are only updated on a real change; the backing field is always written.
			if(!_isBlurred.Equals(value))
			{
				foreach (GameObject clip in clips)
				{
					PushQueueGem gem = clip.GetComponent<PushQueueGem>();
					gem.isBlurred = (bool)value;
				}
			}
			
			_isBlurred = (bool)value;
		}
	}
	
	// is moving left
	public virtual object isMovingLeft
	{
		set
		{
			if(!_isMovingLeft.Equals(value))
			{
				foreach (GameObject clip in clips)
				{
					PushQueueGem gem = clip.GetComponent<PushQueueGem>();
					gem.isMovingLeft = (bool)value;
				}
			}
			
			_isMovingLeft = (bool)value;
		}
	}
	
	// ratchet speed getter
	public virtual float ratchetSpeed
	{
		get
		{
			// Backlog size maps to speed: 0 commands gives 0.2s per step, 5 gives 0.125s, 10 or
			// more gives 0.05s.
			float backlog = Mathf.Clamp(_shiftQueue.Count / 10f, 0f, 1f);
			
			_ratchetSpeed = Mathf.Lerp(0.2f, 0.05f, backlog);
			return _ratchetSpeed;
		}
	}
	
	public static PushQueue GetInstance() {return _INSTANCE;}
}

public class QueueData {
	public GemType	type;
	public int		color;
	public bool		isBonus;
	
	public QueueData(GemType type, int color, bool isBonus) {
		this.type	  = type;
		this.color	  = color;
		this.isBonus = isBonus;
	}
}

public class ShiftCommand {
	public ShiftCommandType	type;
	public QueueData		queueData;
	
	public ShiftCommand(ShiftCommandType type, QueueData queueData) {
		this.type	    = type;
		this.queueData  = queueData;
	}
}
