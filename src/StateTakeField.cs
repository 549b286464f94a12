/*
 * A state that keeps the CPU lined up with the ball along x. On each physics step while running,
 * with the game started and the state's type set to FixedUpdate, it steers toward the ball's x at
 * the CPU's own y and z.
 */
using UnityEngine;
using FSMTemplate;

public class StateTakeField : FSMTemplate.State {
   public float speed;
   public Transform ball;
   public Transform cpu;
   public Movement movement;

   public StateTakeField(StateType _type) : base(_type) {
   }

   public StateTakeField(Transition transition, StateType _type) : base(transition, _type) {
   }

   public StateTakeField(System.Collections.Generic.List<Transition> transitions, StateType _type) 
      : base(transitions, _type) {
   }

   public override void Enable() {
      if (process != StateProcess.Disable)
         return;
      movement.MoveSpeed = speed;
      process = StateProcess.Running;
   }

   public override void RunFixedUpdate() {
      if (process != StateProcess.Running || Singleton<GameController>.s_Instance.gameState != GameState.Start || type != StateType.FixedUpdate)
         return;
      Vector3 tmpPos = new Vector3(ball.position.x, cpu.position.y, cpu.position.z);
      movement.MoveToPosition(tmpPos);
      // Within 0.3 units the speed drops to a fixed 1.2, and farther away it returns to speed.
      // This means the speed set in Enable is rewritten every step.
      if (Vector3.Distance(cpu.position, tmpPos) <= 0.3f) {
         movement.MoveSpeed = 1.2f;
      } 
      else {
         movement.MoveSpeed = speed;
      }
   }
}
