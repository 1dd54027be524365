/*
 * Runs the in-game pickup items: five pooled item objects, the timed buff each one grants, the
 * looping sprite overlays drawn on the player while a buff lasts, and the countdown labels in the
 * UI grid. Awake builds the pool and timers, then the game calls Tick once per frame. GetItem
 * starts a buff or heals, and DropItem places an eligible item at a world position. The static
 * helpers read each type's upgrade level from SecurePlayerPrefs under "upgrade_{type}" to work out
 * effect strength, duration and upgrade cost. Arrays are indexed by the integer value of
 * Item.TYPE.
 */
using UnityEngine;

public class ItemManager : Singleton<ItemManager> {

	public Sprite[]			itemSprites;

	/// <summary>
	/// Set again from the player's second child each time the power overlay turns on, so an
	/// inspector value is replaced.
	/// </summary>
	public Transform 		powerTransfrom;
	public SpriteRenderer 	powerSpriteRenderer;

	public SpriteRenderer 	moveSpriteRenderer;
	public SpriteRenderer 	spinSpriteRenderer;
	public SpriteRenderer 	magnetSpriteRenderer;


	/// <summary>
	/// Frames for each overlay, cycled in order by Tick.
	/// </summary>
	public Sprite[]			powerEffectSprites;
	
	public Sprite[]			moveEffectSprites;
	public Sprite[]			spinEffectSprites;
	public Sprite[]			magnetEffectSprites;



	/// <summary>
	/// The pickup flash: the first child, moved onto the player while its "getItem" animation
	/// plays.
	/// </summary>
	Transform 				itemTrans;
	SpriteRenderer			itemEffectSprite;
	Animator 				itemEffectAnimator;
	Item[]					items;

	// timer
	float[]					affectTimer;	// 아이템 지속시간
	float[]					dropTimer;		// 아이템 드랍시간
	int 					dropRate;
	/// <summary>
	/// Each overlay keeps a current frame index and a timer for that frame.
	/// </summary>
	int						powerSpriteIndex;
	float					powerEffectTimer;
	int						moveSpriteIndex;
	float					moveEffectTimer;
	int						spinSpriteIndex;
	float					spinEffectTimer;
	int						magnetSpriteIndex;
	float					magnetEffectTimer;

	// ui
	public UIGrid 			activeItem;
	/// <summary>
	/// One label per child of activeItem, matched by index to affectTimer, so the grid's child
	/// order must follow Item.TYPE.
	/// </summary>
	UILabel[] 				activeItemLabel;

	void Awake () {
		itemTrans = transform.GetChild(0);
		itemEffectSprite = GetComponentInChildren<SpriteRenderer>();
		itemEffectAnimator = GetComponentInChildren<Animator>();

		items = new Item[5];
		dropTimer = new float[items.Length];
		affectTimer = new float[items.Length];
		for( int i = 0 ; i < items.Length ; ++ i ){
			// Prefabs are loaded by index as "object/item_0" to "object/item_4", so the resource
			// names must match Item.TYPE values.
			GameObject itemObject = Instantiate( Resources.Load( string.Format( "object/item_{0}" , i ) ) ) as GameObject;
			itemObject.transform.SetParent( transform );
			itemObject.SetActive( false );
			items[ i ] = itemObject.GetComponent<Item>();
			
			affectTimer[ i ] = 0;
			// Random.Range with int arguments gives 0 to 29, which staggers the first drop of each
			// item.
			dropTimer[ i ] = Random.Range( 0 , 30 );
		}

		dropRate = 1;

		// ui
		activeItemLabel = new UILabel[ activeItem.GetChildList().Count ];
		for( int i = 0 ; i < activeItem.GetChildList().Count ; ++ i ){
			activeItemLabel[ i ] = activeItem.GetChildList()[ i ].GetComponentInChildren<UILabel>();
		}
	}


	public void Reset(){
		// 지속시간 초기화
		for( int i = 0 ; i < affectTimer.Length ; ++ i ){
			affectTimer[ i ] = 0;
		}
	}

	public void Tick(){
		// Keeps the pickup flash on the player during the animation, so it follows a moving
		// player.
		if( itemEffectAnimator.GetCurrentAnimatorStateInfo(0).IsName( "getItem" ) ){
			itemTrans.localPosition = GameController.Instance.player.localTrans.localPosition;
		}



		// effect tick
		if( IsEffect( Item.TYPE.POWER ) && GameController.Instance.player.IsAlive() ){
			if( !powerSpriteRenderer.gameObject.activeSelf ){
				powerSpriteRenderer.gameObject.SetActive( true );
				// Scale is copied only when the overlay turns on, but position and rotation are
				// copied every frame below.
				powerTransfrom = GameController.Instance.player.transform.GetChild( 1 );
				powerSpriteRenderer.transform.localScale = powerTransfrom.localScale;
			}
			powerSpriteRenderer.transform.position = powerTransfrom.position;
			powerSpriteRenderer.transform.rotation = powerTransfrom.rotation ;
			powerEffectTimer += Time.deltaTime;
			// Advances one frame every 0.06 s and wraps to 0 after the last sprite.
			if( powerEffectTimer > 0.06f ){
				powerEffectTimer = 0;
				powerSpriteIndex = powerSpriteIndex + 1 >= powerEffectSprites.Length ? 0 : powerSpriteIndex + 1;
				powerSpriteRenderer.sprite = powerEffectSprites[ powerSpriteIndex ];
			}
		} else {
			if( powerSpriteRenderer.gameObject.activeSelf )
				powerSpriteRenderer.gameObject.SetActive( false );
		}
	
		if( IsEffect( Item.TYPE.MOVE_SPEED ) && GameController.Instance.player.IsAlive() ){
			if( !moveSpriteRenderer.gameObject.activeSelf ){
				moveSpriteRenderer.gameObject.SetActive( true );
			}
			moveSpriteRenderer.transform.localPosition = GameController.Instance.player.localTrans.localPosition;
			moveEffectTimer += Time.deltaTime;
			if( moveEffectTimer > 0.06f ){
				moveEffectTimer = 0;
				moveSpriteIndex = moveSpriteIndex + 1 >= moveEffectSprites.Length ? 0 : moveSpriteIndex + 1;
				moveSpriteRenderer.sprite = moveEffectSprites[ moveSpriteIndex ];
			}
		} else {
			if( moveSpriteRenderer.gameObject.activeSelf )
				moveSpriteRenderer.gameObject.SetActive( false );
		}
		
		if( IsEffect( Item.TYPE.SPIN_SPEED ) && GameController.Instance.player.IsAlive() ){
			if( !spinSpriteRenderer.gameObject.activeSelf ){
				spinSpriteRenderer.gameObject.SetActive( true );
			}
			spinSpriteRenderer.transform.localPosition = GameController.Instance.player.localTrans.localPosition;
			spinEffectTimer += Time.deltaTime;
			if( spinEffectTimer > 0.06f ){
				spinEffectTimer = 0;
				spinSpriteIndex = spinSpriteIndex + 1 >= spinEffectSprites.Length ? 0 : spinSpriteIndex + 1;
				spinSpriteRenderer.sprite = spinEffectSprites[ spinSpriteIndex ];
			}
		} else {
			if( spinSpriteRenderer.gameObject.activeSelf )
				spinSpriteRenderer.gameObject.SetActive( false );
		}

		
		if( IsEffect( Item.TYPE.MAGNET ) && GameController.Instance.player.IsAlive() ){
			if( !magnetSpriteRenderer.gameObject.activeSelf ){
				magnetSpriteRenderer.gameObject.SetActive( true );
			}
			magnetSpriteRenderer.transform.localPosition = GameController.Instance.player.localTrans.localPosition;
			magnetEffectTimer += Time.deltaTime;
			// The magnet overlay uses a slower 0.09 s frame time.
			if( magnetEffectTimer > 0.09f ){
				magnetEffectTimer = 0;
				magnetSpriteIndex = magnetSpriteIndex + 1 >= magnetEffectSprites.Length ? 0 : magnetSpriteIndex + 1;
				magnetSpriteRenderer.sprite = magnetEffectSprites[ magnetSpriteIndex ];
			}
		} else {
			if( magnetSpriteRenderer.gameObject.activeSelf )
				magnetSpriteRenderer.gameObject.SetActive( false );
		}
		
		
		
		for( int i = 0 ; i < items.Length ; ++ i ){
			// Only items that are on screen, placed there by DropItem, get a Tick.
			if( items[ i ].isActiveAndEnabled )
				items[ i ].Tick();

			// 게임중일대 지속시간, 드랍타이머 카운트 다운
			if( GameController.Instance.state == GameController.STATE.eBTL ){
				// Timers run only in the eBTL state and may go negative. A negative drop timer makes
				// that item eligible in DropItem.
				affectTimer[ i ] -= Time.deltaTime;
				dropTimer[ i ] -= Time.deltaTime;
			}
		}


		// ui tick
		for( int i = 0 ; i < activeItemLabel.Length ; ++ i ){
			if( affectTimer[ i ] > 0 ){
				// Rounds up, so 9.2 s left shows as "10s"; F0 leaves the int unchanged.
				activeItemLabel[ i ].text = string.Format( "{0:F0}s" , Mathf.CeilToInt( affectTimer[ i ] ) );
			} else {
				// Once the buff has run out, its slot is hidden and the grid is laid out again so
				// the remaining slots close the gap.
				activeItemLabel[ i ].transform.parent.gameObject.SetActive( false );
				activeItemLabel[ i ].transform.parent.parent.GetComponent<UIGrid>().Reposition();
			}
		}

		// test
		if( Input.GetKeyDown( KeyCode.Alpha1 ) ){
			// Key 1 grants a heal pickup directly.
			GetItem( Item.TYPE.HEALTH );
		}
	}

	public bool IsEffect( Item.TYPE type ){
		// A buff counts as active only while its remaining time is positive; Reset and the timers
		// going negative both end it.
		return affectTimer[ (int)type ] > 0;
	}


	public void GetItem( Item.TYPE type ){
		int itemIndex = (int)type;
		if( type == Item.TYPE.HEALTH ){
			// Heals a fraction of max life, capped below. At upgrade level 3 the fraction is 0.1 +
			// 2 × 0.02 = 0.14, so with a maxLife of 100 the player gains 14.
			GameController.Instance.player.life += ( GameController.Instance.player.maxLife * GetItemEffect( Item.TYPE.HEALTH ) );
			if( GameController.Instance.player.life > GameController.Instance.player.maxLife ){
				GameController.Instance.player.life = GameController.Instance.player.maxLife;
			}
		} else {
			magnetSpriteIndex = 0;
			// Picking up an active buff again replaces its remaining time with the full duration,
			// which is not added on top.
			affectTimer[ itemIndex ] = GetItemEffectTime( type );
			// ui
			activeItemLabel[ itemIndex ].transform.parent.gameObject.SetActive( true );
			activeItemLabel[ itemIndex ].transform.parent.parent.GetComponent<UIGrid>().Reposition();
		}

		// Both branches show the pickup sprite and restart the flash animation.
		itemEffectSprite.sprite = itemSprites[ itemIndex ];
		itemEffectAnimator.Play( "getItem" );
	}

	public void DropItem( Vector3 position ){
		int[] index = new int[ items.Length ]; 
		int max = 0;
		for( int i = 0 ; i < index.Length ; ++ i ){
			// 보유 체크 + 남은 sec < 0 + 화면에 없을 때
			if( SecurePlayerPrefs.GetInt( string.Format( "upgrade_{0}", i ), 0 ) > 0            && dropTimer[i] < 0 
					&& !items[ i ].isActiveAndEnabled ){
				// The candidate indices fill the front of the array; max counts them.
				index[ max++ ] = i;
			}
		}

		if(  max > 0 ){
			int random = Random.Range( 0 , max );
			for( int i = 0 ; i < index.Length ; ++ i ){
				Debug.LogFormat( "Drop[{0}] : {1}" , i , dropTimer[ i ] );
				if( i == index[ random ] ){
					// The dropped item waits 32 to 35 s before it can drop again, since the int
					// Range gives 2 to 5.
					dropTimer[ i ] = 30 + Random.Range( 2 , 6 );
				} else {
					// Every other item is held back too: a timer that was ready restarts at 1 s,
					// and any other timer gets 1 s more.
					dropTimer[ i ] = dropTimer[ i ] < 0 ? 1 : dropTimer[ i ] + 1;
				}
			}
			
			items[ index[ random ] ].SetItem( position );
		}
	}


	public float GetItemEffect( Item.TYPE _type ){
		int level = SecurePlayerPrefs.GetInt( string.Format( "upgrade_{0}" , (int)_type ) , 0 );
		
		// 최대 체력 제외, 업그레이드 레벨이 0 이면 1 로 처리
		if( _type != Item.TYPE.MAX_HP && level == 0 )
			level = 1;

		switch( _type ){
		case Item.TYPE.POWER :
			return IsEffect( Item.TYPE.POWER ) ? 1 : 0;
		case Item.TYPE.MOVE_SPEED :
			// While active, speed is multiplied by 1.5 plus 0.05 per level above 1, so level 3
			// gives 1.6; while inactive it returns 1, a neutral multiplier.
			return IsEffect( Item.TYPE.MOVE_SPEED ) ? 1.5f + ( level - 1 ) * 0.05f : 1;
		case Item.TYPE.SPIN_SPEED :
			return IsEffect( Item.TYPE.SPIN_SPEED ) ? 1.5f + ( level - 1 ) * 0.05f : 1;
		case Item.TYPE.MAGNET :
			// The magnet has a base value of 0.05 at all times, rising to 0.35 while the buff is
			// active.
			return 0.05f + ( IsEffect( Item.TYPE.MAGNET ) ? 0.3f : 0.0f );
		case Item.TYPE.HEALTH :
			return 0.1f + ( level - 1 ) * 0.02f; // n + 2n%
		case Item.TYPE.MAX_HP :
			// Level 0 gives 1.0 and level 2 gives 1.3.
			return 1 + level * 0.15f;
		default :
		break;
		}
		return 0;
	}


	/// <summary>
	/// Gives display values without checking whether a buff is active. Every type, MAX_HP included,
	/// treats level 0 as 1, so MAX_HP shows 15 at level 0, and the magnet formula here differs from
	/// the one in GetItemEffect.
	/// </summary>
	public static float GetItemEffectDesc( Item.TYPE _type ){
		int level = SecurePlayerPrefs.GetInt( string.Format( "upgrade_{0}" , (int)_type ) , 0 );
		if( level == 0 )
			level = 1;
		switch( _type ){
		case Item.TYPE.MOVE_SPEED :
			return 1.5f + ((level-1)*0.05f);
		case Item.TYPE.SPIN_SPEED :
			return 1.5f + ( (level-1) * 0.05f);
		case Item.TYPE.MAGNET :
			return 0.55f + ((level-1)*0.03f);
		case Item.TYPE.HEALTH :
			return 0.1f + (level - 1) * 0.02f; // n + 2n%
		case Item.TYPE.MAX_HP :
			return level * 15;
		default :
			break;
		}
		return 0;
	}

	public static float GetItemEffectTime( Item.TYPE _type ){
		int level = SecurePlayerPrefs.GetInt( string.Format( "upgrade_{0}" , (int)_type ) , 0 );
		if( level == 0 )
			level = 1;
		// Level 0 counts as level 1, so durations start at 10 s.
		return 10 + ( ( level - 1 ) * 2 );	// 10 12 14 16 18 20
	}


	public static int GetItemCost( Item.TYPE _type ){
		int level = SecurePlayerPrefs.GetInt( string.Format( "upgrade_{0}" , (int)_type ) , 0 );

		float cost = 0;

		switch( _type ){
		case Item.TYPE.POWER :
			cost = 300;
			break;
		case Item.TYPE.MOVE_SPEED :
			cost = 300;
			break;
		case Item.TYPE.SPIN_SPEED :
			cost = 300;
			break;
		case Item.TYPE.MAGNET :
			cost = 400;
			break;
		case Item.TYPE.HEALTH :
			cost = 500;
			break;
		case Item.TYPE.MAX_HP :
			cost = 500;
			break;
		default :
			break;
		}

		if( level > 0 ){
			// A level of 0 leaves the base cost unchanged; otherwise the base is multiplied by 1.5
			// × level, so a magnet at level 2 costs 400 × 3 = 1200. The final cast truncates.
			cost *= (level * 1.5f);
		}
		return (int)cost;
	}
}
