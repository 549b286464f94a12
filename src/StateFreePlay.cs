/*
 * A state that moves the CPU in random bursts. While running and the game is started, it adds each
 * physics step's time to a counter. Each time the counter passes one second, it resets the counter
 * and asks Movement for a move with a random choice and 0.5.
 */
using System.Collections.Generic;
using UnityEngine;
using FSMTemplate;

public class StateFreePlay : State {
   public float speed;
   public Movement movement;
   private float m_FreePlayCounter;

   public StateFreePlay(StateType _type) : base(_type) {
   }

   public StateFreePlay(List<Transition> transitions, StateType _type) : base(transitions, _type) {
   }

   public StateFreePlay(Transition transition, StateType _type) : base(transition, _type) {
   }

   public override void Enable() {
      if (process != StateProcess.Disable)
         return;
      movement.MoveSpeed = speed;
      process = StateProcess.Running;
   }

   public override void RunUpdate() {

   }

   public override void RunFixedUpdate() {
      if (process != StateProcess.Running || Singleton<GameController>.s_Instance.gameState != GameState.Start)
         return;
      // Enable does not clear this counter, so time gathered before a Disable carries over.
      m_FreePlayCounter += Time.fixedDeltaTime;
      if (m_FreePlayCounter > 1.0f) {
         m_FreePlayCounter = 0.0f;
         // Random.Range with int bounds excludes the upper bound, so tmpRand is 1 or 2. Both
         // branches pass it on unchanged.
         int tmpRand = Random.Range(1, 3);
         if (tmpRand == 1) {
            movement.DoCoroutineMove(tmpRand, 0.5f);
         }
         else {
            movement.DoCoroutineMove(tmpRand, 0.5f);
         }
      } 
      else {
         return;
      }
   }

   public override void Disable() {
      process = StateProcess.Disable;
   }
}
