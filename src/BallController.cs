/*
 * Runs the match ball as a singleton. The ball is kept asleep until the game state reaches Start,
 * and its speed is capped on every physics step. Goals are scored on collision with the goal
 * objects, and a timed coroutine then resets the ball for the next set. ForceToBall is the only
 * place in this file that adds force to the ball. It does nothing while the ball-freeze skill is
 * active, and it can lift the speed cap; a later collision restores the cap. Scores for each side
 * are counted here and pushed to GamePlayUI.
 */
using System.Collections;
using ObserverFramework;
using UnityEngine;

public class BallController : Singleton<BallController> {
	public const float DISTANCE_BALL_PLAYER = 3f;
	public const float EXTRA_FORCE = 50f;

	public Vector3 ballStartingPosition;
	public Rigidbody2D rb;
	public SpriteRenderer ball;
	public TrailRenderer trailRenderer;
	public Collider2D colliderBall;
	public GameObject effectShootSkill;
	public GameObject effectFreezeBall;
	protected BallManager ballData;

	private int m_LeftScore = 0;
	private int m_RightScore = 0;

	/// <summary>
	/// Speed cap, enforced in FixedUpdate only while m_IsAgreeLimitVelocity is true.
	/// </summary>
	private float m_BallMaxSpeed = 9.0f;
	private float m_WaitTime = 2f;
	private CharacterControl m_CharacterActiveSkillShoot;
	/// <summary>
	/// Cleared when ForceToBall is called with isAgreeLimit false (the skill shot), and set again
	/// by any normal ForceToBall call or by the collision rule in OnCollisionEnter2D.
	/// </summary>
	private bool m_IsAgreeLimitVelocity = true;
	private bool m_IsProgressFreezeBall;
	private float heightShootSkill = 1.5f;
	private IEnumerator m_coroutine;

	private void Start() {
		SetSprite();
		transform.position = ballStartingPosition;
		StartCoroutine(WaitForCounter());
		m_IsProgressFreezeBall = false;
	}

	private void OnDestroy() {
		if (m_coroutine != null) {
			StopCoroutine(m_coroutine);
		}
	}

	private void FixedUpdate() {
		// Clamps the magnitude and keeps the direction: velocity (12, 9) has magnitude 15 and
		// becomes (0.8, 0.6) * 9 = (7.2, 5.4).
		if (m_IsAgreeLimitVelocity) {
			if (rb.velocity.magnitude > m_BallMaxSpeed)
				rb.velocity = rb.velocity.normalized * m_BallMaxSpeed;
		}
	}

	private IEnumerator WaitForCounter() {
		// Sleeps the body, then polls once per frame until the game state is Start before waking
		// it.
		rb.Sleep();

		while (GameController.s_Instance.gameState != GameState.Start) {
			yield return null;
		}

		rb.WakeUp();
	}

	private void OnCollisionEnter2D(Collision2D other) {

		if (other.gameObject.name == "TopGoalLeft") {
			ForceToBall(GameConfig.ForceBallValue.FORCE_GOAL_LEFT);
			PoolManager.Instance.GetFreeObject(PoolObjectType.EffectBallHitOther, other.contacts[0].point);
		}
		if (other.gameObject.name == "TopGoalRight") {
			ForceToBall(GameConfig.ForceBallValue.FORCE_GOAL_RIGHT);
			PoolManager.Instance.GetFreeObject(PoolObjectType.EffectBallHitOther, other.contacts[0].point);
		}


		if (other.gameObject.CompareTag("Field")) {
			SoundManager.s_Instance.PlayOnShoot(SoundType.BallHitGround);
			PoolManager.Instance.GetFreeObject(PoolObjectType.EffectBallHitOther, other.contacts[0].point);
		}

		// Stored so OnDestroy can stop it; only the two goal branches below actually start it.
		m_coroutine = ResetBallPosition(m_WaitTime);

		// Ball in the left goal scores for the right side (UI index 1); returning during Finish
		// also skips the hit sound and skill-shot check below.
		if (other.gameObject.name == "GoalLeft" && !GameController.s_Instance.checkGoal) {
			if (GameController.s_Instance.gameState == GameState.Finish) return;
			StartCoroutine(m_coroutine);
			m_RightScore++;
			GamePlayUI.s_Instance.SetScoreText(1, m_RightScore);
			GameController.s_Instance.ShakeGoal(EnumsManager.FieldPlay.Left);
			ResetVelocityAndAngular();
		}

		if (other.gameObject.name == "GoalRight" && !GameController.s_Instance.checkGoal) {
			if (GameController.s_Instance.gameState == GameState.Finish) return;
			StartCoroutine(m_coroutine);
			m_LeftScore++;
			GamePlayUI.s_Instance.SetScoreText(0, m_LeftScore);
			GameController.s_Instance.ShakeGoal(EnumsManager.FieldPlay.Right);
			ResetVelocityAndAngular();
		}

		SoundManager.s_Instance.PlayOnShoot(SoundType.BallHit1);
		// Ends the uncapped skill-shot phase when the ball hits a non-field object whose tag
		// differs from the shooter's, so touching the shooter again does not end it.
		if (!other.gameObject.CompareTag("Field") && m_CharacterActiveSkillShoot != null) {
			if (other.gameObject.tag != m_CharacterActiveSkillShoot.gameObject.tag) {
				m_IsAgreeLimitVelocity = true;
				effectShootSkill.SetActive(false);
			}
		}


	}

	/// <summary>
	/// Two-phase reset: announce WaitNewSet, wait, put the ball back at rest, post
	/// SetPlayerPosition so characters reposition, wait again, then whistle, wake the ball, clear
	/// any freeze, post WaitNewSet again and clear checkGoal; with m_WaitTime 2 this takes about 4
	/// seconds.
	/// </summary>
	public IEnumerator ResetBallPosition(float waitTime) {
		this.PostEvent(EventID.WaitNewSet);
		yield return new WaitForSeconds(waitTime);

		trailRenderer.Clear();
		transform.position = ballStartingPosition;
		ResetVelocityAndAngular();
		effectShootSkill.SetActive(false);
		rb.Sleep();
		this.PostEvent(EventID.SetPlayerPosition);

		yield return new WaitForSeconds(waitTime);
		SoundManager.s_Instance.PlayOnShoot(SoundType.StartWistle);

		rb.WakeUp();
		colliderBall.enabled = true;
		effectFreezeBall.SetActive(false);
		m_IsProgressFreezeBall = false;
		this.PostEvent(EventID.WaitNewSet);
		GameController.s_Instance.checkGoal = false;

	}

	void SetSprite() {
		// The sprite stays unchanged when no ball skin data is found.
		ballData = DataCommon.s_Instance.GetSkinByType<BallManager>();

		if (ballData != null) {
			ball.sprite = ballData.CurrentData().Ball;
		}
	}

	public void ResetVelocityAndAngular() {
		rb.velocity = Vector3.zero;
		rb.angularVelocity = 0.0f;
	}

	public void ResetVelocity() {
		rb.velocity = Vector3.zero;
	}

	public void ForceToBall(Vector2 forwardDirect, bool isAgreeLimit = true) {

		// While frozen, no force is applied and the cap flag is left as is; otherwise the default
		// isAgreeLimit true restores the cap.
		if (m_IsProgressFreezeBall) return;

		m_IsAgreeLimitVelocity = isAgreeLimit;
		rb.AddForce(forwardDirect);
	}



	/// <summary>
	/// Active skill shoot
	/// </summary>
	public void ActionSkillShootBall(CharacterControl characterControl) {
		// Aims an arc at the opposing goal: target is the goal raised by heightShootSkill, the
		// midpoint between target and ball is raised 1 more, and the launch vector points from the
		// ball to that midpoint.
		ResetVelocity();
		Vector2 goalOpps = GameController.s_Instance.GetPositionGoalOpps(characterControl.property.field);
		Vector2 up = goalOpps + (Vector2)Vector3.up * heightShootSkill;
		Vector2 buttom = rb.position;
		Vector2 middle = (up + buttom) / 2;
		middle.y += 1;
		Vector2 fly = middle - buttom;

		// The horizontal part is pushed to at least 5 in size with its sign kept: ball (0,0), goal
		// (4,0) gives middle (2, 1.75), so fly becomes (5, 1.75); an x of exactly 0 is left at 0.
		float force = 5;
		if (fly.x > 0) {
			if (fly.x < force) {
				fly.x = force;
			}
		} else if (fly.x < 0) {
			if (fly.x > -force) {
				fly.x = -force;
			}
		}


		ForceToBall(fly * GameConfig.ForceBallValue.FORCE_SKILL_SHOOT, false);

		effectShootSkill.SetActive(true);
		m_CharacterActiveSkillShoot = characterControl;
	}


	/// <summary>
	/// Freezing disables the collider and sleeps the body; unfreezing restores both and spawns the
	/// ice-end effect.
	/// </summary>
	public void ActionSkillFreezeBall(bool isActive) {
		m_IsProgressFreezeBall = isActive;
		if (isActive) {
			effectShootSkill.SetActive(false);
			this.colliderBall.enabled = false;
			rb.Sleep();
			effectFreezeBall.SetActive(true);
		}
		else {
			this.colliderBall.enabled = true;
			rb.WakeUp();
			effectFreezeBall.SetActive(false);
			PoolManager.Instance.GetFreeObject(PoolObjectType.EffectSkillIceEnd, transform.position);
		}
	}


}
