/*
 * Drives one character. Move, jump and kick commands become Movement calls and animations, blocked
 * while the character is frozen; moves are also blocked between sets or outside the Start state.
 * Touching or kicking the ball applies force through the BallController singleton. The character
 * listens for SetPlayerPosition, so a ball reset sends it back to the start point for its field.
 * Start reads property.field for that position and for the skin, so the field must be set before
 * Start runs. Skill visuals and states such as shot charging, freeze, scaling and avatar pop-ups
 * are switched here when CharacterSkillManager calls in.
 */
using System.Collections;
using DG.Tweening;
using ObserverFramework;
using UnityEngine;

[RequireComponent(typeof(Movement))]
public class CharacterControl : MonoBehaviour {

	public bool isPlayer;
	public CharacterProperty property;
	public Movement movement;
	public CharacterSkin charSkin;
	public Shoe shoe;
	public const float EXTRA_Y = 25f;
	public bool reachBorder = false;
	public bool isProgressSkillFreeze = false;
	public GameObject objEffectFreeze;
	public GameObject objEffectJump;
	public GameObject objEffectMiniature;
	public GameObject objEffectGiantPlayer;
	public GameObject objEffectProgressShootSkill;
	public GameObject objEffectUseSkill;
	public SpriteRenderer mySpriteSkillAvatar;
	public bool isProgressSkillMiniature;
	public bool isProgressSkillGrant;
	public bool IsCanKick {
		get;
		set;
	}
	/// <summary>
	/// Compared with a squared distance, so kicks reach about √8 ≈ 2.83 units.
	/// </summary>
	private float m_DistanceKick = 8f;
	/// <summary>
	/// Set by ActionSkillShoot and used up on the next qualifying ball contact.
	/// </summary>
	private bool m_IsProgressSkillShoot;
	SkillManager m_SkillManager;
	private IEnumerator m_IEEndSkillCharacter;

	public virtual void Awake() {
		// Makes sure a CharacterSkin exists, adding one if needed, before Start calls Init on it.
		charSkin = GetComponent<CharacterSkin>();
		if (!charSkin) {
			charSkin = gameObject.AddComponent<CharacterSkin>();
		}
	}

	public virtual void Start() {

		// Removed in OnDestroy only if the dispatcher instance still exists.
		this.RegisterListener(EventID.SetPlayerPosition, SetPosition);
		movement = GetComponent<Movement>();
		SetProperty();
		SetPosition();
		charSkin.Init(property.field);
		m_SkillManager = DataCommon.s_Instance.GetSkinByType<SkillManager>();
	}

	public virtual void OnDestroy() {
		if (EventDispatcher.HasInstance()) {
			Debug.Log("Remove Character");
			EventDispatcher.Instance.RemoveListener(EventID.SetPlayerPosition, SetPosition);
		}
	}

	protected virtual void OnCollisionEnter2D(Collision2D collision) {
		if (collision.gameObject.tag == "Field") {
			// Landing on the field allows jumping again.
			movement.isCanJump = true;
			property.state = EnumsManager.State.Landing;
		}

		//decrease the speed when reach the goal border
		if (collision.gameObject.tag == "GoalBorder") {
			movement.reachBorder = true;
			movement.DecreaseVelocity();
		}

		if (collision.gameObject.tag == "Ball") {
			PlayAnimColliderBall(collision);
		}
	}
	private void OnCollisionExit2D(Collision2D collision) {
		if (collision.gameObject.tag == "GoalBorder") {
			movement.reachBorder = false;
		}
	}

	protected virtual void SetProperty() {
		movement.MoveSpeed = property.moveSpeed;
		movement.JumpForce = property.jumpForce;
	}

	public virtual void GetFieldPlay(object param) {
		EnumsManager.FieldPlay fieldPlay = (EnumsManager.FieldPlay)param;
		property.field = fieldPlay;
	}

	/// <summary>
	/// Start position comes from characterPos indexed by the field enum's integer value; the
	/// parameter is ignored and exists only to fit the listener signature.
	/// </summary>
	protected void SetPosition(object param = null) {
		gameObject.transform.position = DataCommon.s_Instance.characterPos[(int)property.field];
		property.direction = EnumsManager.MoveDirection.Stop;
	}

	public virtual void ShoeKick() {
		// Sets the shoe flag, then runs the same Kick logic.
		shoe.IsCanKick = true;
		Kick();
	}

	void PlayAnimColliderBall(Collision2D coll) {

		// Ball contact does nothing while frozen or between sets.
		if (isProgressSkillFreeze || GameController.s_Instance.isWaitNewSet)
			return;

		Vector2 point = coll.contacts[0].point;
		PoolManager.Instance.GetFreeObject(PoolObjectType.HitEffect, point);

		// A charged shot turns off ball–player collisions for 0.03 s so the body does not push the
		// ball back, then launches BallController's skill shot and uses up the charge.
		if (m_IsProgressSkillShoot) {
			StartCoroutine(IEIgnoreCollider());
			if (!charSkin.CheckIsRunAnim(TypeAnimCharacter.PackoutKick))
			{
				charSkin.PlayAnim(TypeAnimCharacter.PackoutKick);
			}
			m_IsProgressSkillShoot = false;
			objEffectProgressShootSkill.SetActive(false);
			BallController.s_Instance.ActionSkillShootBall(this);
			SoundManager.s_Instance.PlayOnShoot(SoundType.FX_SkillShoot);
			return;
		}


		// Contact below the body's position means a foot kick, otherwise a head kick; body y 1.0
		// with contact y 0.4 gives a foot kick.
		if (point.y < movement.myRigidbody.position.y) {
			charSkin.PlayAnim(TypeAnimCharacter.FootKick);
			BallController.s_Instance.ForceToBall(GameConfig.ForceBallValue.FORCE_FOOTKICK);
			SoundManager.s_Instance.PlayOnShoot(SoundType.BallHit3);
		} else {
			charSkin.PlayAnim(TypeAnimCharacter.HeadKick);
			BallController.s_Instance.ForceToBall(GameConfig.ForceBallValue.FORCE_HEADKICK);
			SoundManager.s_Instance.PlayOnShoot(SoundType.BallHit2);
		}
	}

	public virtual void Kick() {
		if (isProgressSkillFreeze)
			return;

		// Only the animation is held back during PackoutKick; the ball force below still applies.
		if (!charSkin.CheckIsRunAnim(TypeAnimCharacter.PackoutKick))
		{
			charSkin.PlayAnim(TypeAnimCharacter.Kick);
		}
		// Force applies only if the squared distance is under 8 and the ball is not above the
		// body: an offset (2, -1) gives 5 and kicks, while (3, 0) gives 9 and does not.
		float sqrDistance = (movement.myRigidbody.position - BallController.s_Instance.rb.position).sqrMagnitude;
		if (sqrDistance < m_DistanceKick) {
			if (BallController.s_Instance.rb.position.y <= movement.myRigidbody.position.y) {
				BallController.s_Instance.ForceToBall(GameConfig.ForceBallValue.FORCE_KICK);
			}
		}
	}

	public virtual void Jump() {
		if (isProgressSkillFreeze)
			return;
	
		// Animation and sound are skipped while jump, packout or head kick run, but Movement.Jump
		// and the Jumping state always apply.
		if (!charSkin.CheckIsRunAnim(TypeAnimCharacter.Jump) && !charSkin.CheckIsRunAnim(TypeAnimCharacter.PackoutKick) && 
			!charSkin.CheckIsRunAnim(TypeAnimCharacter.HeadKick))
		{
			charSkin.PlayAnim(TypeAnimCharacter.Jump);
			SoundManager.s_Instance.PlayOnShoot(SoundType.FX_Jump);
		}
		movement.Jump();

		property.state = EnumsManager.State.Jumping;
	}

	public virtual void MoveLeft() {
		if (isProgressSkillFreeze || GameController.s_Instance.isWaitNewSet || GameController.s_Instance.gameState != GameState.Start)
			return;

		// The animation depends on the field: moving left plays RunDown on the left field and
		// RunUp on the right.
		RunAnimMove(TypeAnimCharacter.RunDown, TypeAnimCharacter.RunUp);
		movement.MoveLeft();
		property.direction = EnumsManager.MoveDirection.Left;
	}

	public virtual void MoveRight() {
		if (isProgressSkillFreeze || GameController.s_Instance.isWaitNewSet || GameController.s_Instance.gameState != GameState.Start)
			return;

		RunAnimMove(TypeAnimCharacter.RunUp, TypeAnimCharacter.RunDown);
		movement.MoveRight();
		property.direction = EnumsManager.MoveDirection.Right;
	}


	public Vector2 GetPosForward() {
		// Point offset horizontally by scale.x: one unit left when scale.x is 1, and one unit
		// right when mirrored to -1.
		Vector2 posForward = movement.myRigidbody.position - new Vector2(transform.localScale.x, 0);
		return posForward;
	}

	IEnumerator IEIgnoreCollider() {
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Ball"), LayerMask.NameToLayer("Player"), true);
		yield return new WaitForSeconds(0.03f);
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Ball"), LayerMask.NameToLayer("Player"), false);
	}

	public void SetEffectSkillAvatar(Sprite mySkill) {
		mySpriteSkillAvatar.transform.localScale = Vector3.zero;
		mySpriteSkillAvatar.sprite = mySkill;
		mySpriteSkillAvatar.gameObject.SetActive(true);

		// Pops the avatar from zero to half scale in 0.2 s, then back to zero, then hides it.
		mySpriteSkillAvatar.transform.DOScale(Vector3.one / 2, 0.2f).OnComplete(() => {
			mySpriteSkillAvatar.transform.DOScale(Vector3.zero, 0.2f).OnComplete(() => {
				mySpriteSkillAvatar.gameObject.SetActive(false);
			});
		});

	}


	public virtual void ActionSkillShoot() {
		m_IsProgressSkillShoot = true;
		objEffectProgressShootSkill.SetActive(true);
	}

	public void ActionSkillFreezeCharacter(bool isActive) {
		isProgressSkillFreeze = isActive;
		if (isActive) {
			// Freezing sleeps the body; unfreezing wakes it, returns to Idle and spawns the end
			// effect.
			movement.myRigidbody.Sleep();
			charSkin.PlayAnim(TypeAnimCharacter.FreezeSkill);
			objEffectFreeze.SetActive(true);
		}
		else {
			movement.myRigidbody.WakeUp();
			charSkin.PlayAnim(TypeAnimCharacter.Idle);
			objEffectFreeze.SetActive(false);
			PoolManager.Instance.GetFreeObject(PoolObjectType.FreezeOppsEnd, transform.position);
		}
	}

	/// <summary>
	/// Use for skill giant and minitaure
	/// </summary>
	public void ActionSkillScale(float scaleTarget, float timeAction) {

		// A running scale skill is cancelled first, so its end timer cannot reset the new one
		// early.
		if(m_IEEndSkillCharacter != null) {
			isProgressSkillGrant = false;
			isProgressSkillMiniature = false;
			objEffectGiantPlayer.SetActive(false);
			objEffectMiniature.SetActive(false);
			StopCoroutine(m_IEEndSkillCharacter);
		}
		m_IEEndSkillCharacter = IEEndSkillScale(timeAction);
		StartCoroutine(m_IEEndSkillCharacter);
		// Keeps the mirror sign: a target of 2 on a mirrored character tweens to (-2, 2, 2) over 1
		// s.
		Vector3 scaleFix = Vector3.one;
		if (transform.localScale.x < 0) {
			scaleFix.x = -1;
		}
		else {
			scaleFix.x = 1;
		}

		transform.DOScale(scaleFix * scaleTarget, 1);


		// A target of exactly 1 sets neither skill flag.
		if (scaleTarget < 1) {
			//Miniature skill
			isProgressSkillMiniature = true;
			objEffectMiniature.SetActive(true);
		}
		else if (scaleTarget > 1) {
			//Giant skill
			isProgressSkillGrant = true;
			objEffectGiantPlayer.SetActive(true);
		}
	}

	public void ActionEffectSkill(TypeSkill typeSkill) {
		// Sequence: grow to 0.5 over 0.5 s, wait 1 s, shrink over 0.5 s, then hide; the sprite is
		// looked up in SkillManager by the skill enum's integer value.
		float scaleTarget = .5f;
		mySpriteSkillAvatar.transform.localScale = Vector3.zero;
		objEffectUseSkill.SetActive(true);
		mySpriteSkillAvatar.sprite = m_SkillManager.GetData((int)typeSkill).Skill;
		mySpriteSkillAvatar.gameObject.SetActive(true);

		float time = .5f;
		Sequence seqAction = DOTween.Sequence();
		Tweener tweenerScaleDefault = mySpriteSkillAvatar.transform.DOScale(scaleTarget, time);

		seqAction.Append(tweenerScaleDefault);

		Tweener tweenEndAction = mySpriteSkillAvatar.transform.DOScale(Vector3.zero, time).SetDelay(1);
		seqAction.Append(tweenEndAction);
		seqAction.OnComplete(()=> {
			objEffectUseSkill.SetActive(false);
			mySpriteSkillAvatar.gameObject.SetActive(false);
			mySpriteSkillAvatar.transform.localScale = Vector3.zero;
		});

	}

	public void RunAnimMove(TypeAnimCharacter animLeftField, TypeAnimCharacter animRightField) {
		// Skipped while jump, kick, head kick or packout kick run; otherwise plays the field's
		// animation unless it is already playing.
		if (!charSkin.CheckIsRunAnim(TypeAnimCharacter.Jump) && !charSkin.CheckIsRunAnim(TypeAnimCharacter.Kick) &&
			!charSkin.CheckIsRunAnim(TypeAnimCharacter.HeadKick) && !charSkin.CheckIsRunAnim(TypeAnimCharacter.PackoutKick)) {

			if (property.field == EnumsManager.FieldPlay.Left) {
				if (!charSkin.CheckIsRunAnim(animLeftField)) {
					charSkin.PlayAnim(animLeftField);
				}
			}
			else {
				if (!charSkin.CheckIsRunAnim(animRightField)) {
					charSkin.PlayAnim(animRightField);
				}
			}

		}
	}

	IEnumerator IEEndSkillScale(float time) {
		// After the wait, tweens back to unit scale with the current sign over 1 s and clears the
		// scale flags and effects.
		yield return new WaitForSeconds(time);
		transform.DOScale(GetScaleDefault(), 1);
		isProgressSkillGrant = false;
		isProgressSkillMiniature = false;
		objEffectGiantPlayer.SetActive(false);
		objEffectMiniature.SetActive(false);
	}
 
	Vector3 GetScaleDefault() {
		Vector3 scaleFix = Vector3.one;
		if (transform.localScale.x < 0) {
			scaleFix.x = -1;
		}
		else {
			scaleFix.x = 1;
		}

		return scaleFix;
	}
}
