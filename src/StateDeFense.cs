/*
 * A state that steers the CPU player sideways to the border x of its own field and stops steering
 * once it arrives. Enable sets the speed, clears the arrival flag and picks the border, and
 * RunFixedUpdate then steers on each physics step while the game is started.
 */
using UnityEngine;
using FSMTemplate;

public class StateDeFense : FSMTemplate.State {
   public const float BORDER_LEFT = -9.0f;
   public const float BORDER_RIGHT = 9.0f;
   public float speed;
   public Movement movement;
   public Transform cpu;
   public EnumsManager.FieldPlay cpuField;
   private bool m_IsDefense;
   private float m_FieldBorder;

   public StateDeFense(StateType _type) : base(_type) {
   }

   public StateDeFense(System.Collections.Generic.List<Transition> transitions, StateType _type) 
  : base(transitions, _type) {
   }

   public StateDeFense(Transition transition, StateType _type) : base(transition, _type) {
   }

   public override void Enable() {
      if (process != StateProcess.Disable)
         return;
      movement.MoveSpeed = speed;
      // Cleared on each Enable, so entering the state again sends the CPU back to the border.
      m_IsDefense = false;
      SetBorder();
      process = StateProcess.Running;
   }

   public override void RunFixedUpdate() {
      if (m_IsDefense || process != StateProcess.Running || Singleton<GameController>.s_Instance.gameState != GameState.Start)
         return;
      // Only x changes; y and z keep the CPU's current values. For example, a Left field gives a
      // target x of -9.
      Vector3 taget = new Vector3(m_FieldBorder, cpu.position.y, cpu.position.z);
      movement.MoveToPosition(taget);
      // Once within 0.1 units the flag latches, and later steps return early until Enable runs
      // again.
      if (Vector3.Distance(cpu.position, taget) <= 0.1f) {
         m_IsDefense = true;
      }
   }

   public override void Disable() {
      process = StateProcess.Disable;
   }

   public void SetBorder() {
      if (cpuField == EnumsManager.FieldPlay.Left) {
         m_FieldBorder = BORDER_LEFT;
      }
      else {
         m_FieldBorder = BORDER_RIGHT;
      }
   }
}
