/*
 * Builds and runs the computer opponent's state machine. Awake registers for the GetCPUField event
 * and reads the bot level. Start copies that level's speed and jump force into Movement, places
 * the character, builds the states and starts a repeating timer that raises isActiveSkill. Free
 * Play, Chase Ball, Defense and Take Field run in FixedUpdate and switch among each other through
 * shared condition objects. Jump, Kick and Skill Special are internal transitions fired from
 * within those states. The skill flag links the timer, ConditionSkillSpecial and
 * StateSkillSpecial, which consumes it by using a random skill from the level's list.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using FSMTemplate;
using ObserverFramework;
using UnityEngine;
using UnityEngine.Serialization;

public class FsmCpu : FiniteStateMachine
{
    public          CpuData     data;

    public PlayerControl player;

    public Transform ball;

    public Transform                head;

    public  bool        isActiveSkill;

    private int         m_BotLevel;

    public override void Awake()
    {
        base.Awake();

        // The handler registered here is removed in OnDestroy; registration goes through the
        // extension, while removal goes straight to the dispatcher instance.
        EventDispatcherExtension.RegisterListener(this, EventID.GetCPUField, GetFieldPlay);
        movement = GetComponent<Movement>();

        // This level indexes data.property, so it must lie within 0-8 for the nine generated
        // levels.
        m_BotLevel = ObscuredPrefs.GetInt("LevelBot");
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        // Removes the listener only when a dispatcher instance still exists.
        if (EventDispatcher.HasInstance()) {
            EventDispatcher.Instance.RemoveListener(EventID.GetCPUField, GetFieldPlay);
        }
    }

    public override void Start()
    {
        // Order matters here. SetProperty fills the property and Movement values that ConstructFSM
        // copies into each state, so it runs first. base.Start runs last, after the states exist.
        SetProperty();
        SetPosition(null);
        ConstructFSM();

        float time = data.property[m_BotLevel].timeDistanceSkillSpecial;

        // The first flag is raised after time seconds and then every time seconds, so level 0
        // waits 20 s and level 8 waits 12 s. The method is invoked by name, so the string must
        // match InvokeActiveSkill.
        InvokeRepeating("InvokeActiveSkill", time, time);

        base.Start();
    }

    private void ConstructFSM()
    {
        ICondition condDefense = new ConditionDefense(ball, player.transform);
        ICondition condFreePlay = new ConditionFreePlay(ball, condDefense, property.field);

        // The same condFreePlay and condDefense objects are shared by several transitions and by
        // ConditionTakeField, so changing their logic affects every state that uses them.
        RevertCondition revertCondition = new RevertCondition();
        revertCondition.conditionForRevert = condFreePlay;
        revertCondition.extraFalseCondition = condDefense;

        ICondition condJump = new ConditionJump(player, transform, head, ball, property.field);
        ICondition condKick = new ConditionKick(ball, shoe.transform);
        ICondition condTakeFeild = new ConditionTakeField(player.transform,ball,m_BotLevel,condFreePlay);
        
        ICondition condSkillSpecial = new ConditionSkillSpecial(this);

        Transition transFreePlay = new Transition(condFreePlay, StateID.FreePlay);
        Transition transChaseBall = new Transition(revertCondition, StateID.ChaseBall);
        Transition transDefense = new Transition(condDefense, StateID.Defense);
        Transition transJump = new Transition(condJump, StateID.Jump);
        Transition transKick = new Transition(condKick, StateID.Kick);
        Transition transTakeField = new Transition(condTakeFeild, StateID.TakeField);
        Transition transSkillSpecial = new Transition(condSkillSpecial,StateID.SkillShoot);

        // Free Play may leave for Chase Ball, Defense or Take Field, and Jump and Kick fire inside
        // it without leaving. Unlike the other running states, it has no skill transition.
        StateFreePlay stateFreePlay = new StateFreePlay(new System.Collections.Generic.List<Transition>() { transChaseBall, transDefense ,transTakeField}, StateType.FixedUpdate);
        stateFreePlay.internalTransitions = new System.Collections.Generic.List<Transition>() {transJump, transKick};
        stateFreePlay.speed = property.moveSpeed;
        stateFreePlay.movement = movement;
        stateFreePlay.name = "Free Play";

        StateChaseBall stateChaseBall = new StateChaseBall(new System.Collections.Generic.List<Transition>() { transFreePlay, transDefense,transTakeField }, StateType.FixedUpdate);
        stateChaseBall.internalTransitions = new System.Collections.Generic.List<Transition>() { transJump, transKick, transSkillSpecial };
        stateChaseBall.speed = property.moveSpeed;
        stateChaseBall.movement = movement;
        stateChaseBall.character = this;
        stateChaseBall.cpu = transform;
        stateChaseBall.ball = ball;
        stateChaseBall.name = "Chase Ball";
        stateChaseBall.field = property.field;

        StateDeFense stateDeFense = new StateDeFense(new System.Collections.Generic.List<Transition>() { transFreePlay, transChaseBall,transTakeField }, StateType.FixedUpdate);
        stateDeFense.internalTransitions = new System.Collections.Generic.List<Transition>() { transJump, transKick, transSkillSpecial };
        stateDeFense.speed = property.moveSpeed;
        stateDeFense.cpuField = property.field;
        stateDeFense.movement = movement;
        stateDeFense.cpu = transform;
        stateDeFense.name = "Defense";

        StateJump stateJump = new StateJump(StateType.Internal);

        stateJump.movement = movement;

        StateKick stateKick = new StateKick(StateType.Internal);
        stateKick.character = this;

        // Take Field has no direct transition back to Free Play; it leaves only via Chase Ball or
        // Defense.
        StateTakeField stateTakeField = new StateTakeField(new System.Collections.Generic.List<Transition>() { transChaseBall, transDefense }, StateType.FixedUpdate);
        stateTakeField.internalTransitions = new System.Collections.Generic.List<Transition>() { transJump, transKick,transSkillSpecial };

        stateTakeField.ball = ball;
        stateTakeField.cpu = transform;
        stateTakeField.movement = movement;
        stateTakeField.speed = property.moveSpeed;
        
        StateSkillSpecial stateSkillSpecial = new StateSkillSpecial(StateType.Internal);
        stateSkillSpecial.fsmCPU = this;

        // Dictionary.Add throws on a duplicate key, so ConstructFSM can fill a given stateDic only
        // once.
        stateDic.Add(StateID.FreePlay, stateFreePlay);
        stateDic.Add(StateID.ChaseBall, stateChaseBall);
        stateDic.Add(StateID.Defense, stateDeFense);
        stateDic.Add(StateID.Jump, stateJump);
        stateDic.Add(StateID.Kick, stateKick);
        stateDic.Add(StateID.TakeField,stateTakeField);
        stateDic.Add(StateID.SkillShoot, stateSkillSpecial);
    }


    protected override void    SetProperty()
    {
        // Reads the level again because this runs from Start; data.property[m_BotLevel] throws if
        // the stored level is outside the array.
        m_BotLevel = ObscuredPrefs.GetInt("LevelBot");
        CpuProperty cpuProperty = data.property[m_BotLevel];
        property.moveSpeed = cpuProperty.moveSpeed;
        property.jumpForce = cpuProperty.jumpForce;

        movement.MoveSpeed = property.moveSpeed;
        movement.JumpForce = property.jumpForce;
    }

    void    InvokeActiveSkill()
    {
        isActiveSkill = true;
    }

    
    public TypeSkill    GetSkillRandom()
    {
        CpuProperty cpuProperty = data.property[m_BotLevel];

        // Random.Range with int bounds excludes the upper bound, so every index from 0 to Length-1
        // can be picked, for example 0 or 1 for levels 0-2.
        int indexRandom = UnityEngine.Random.Range(0, cpuProperty.listTypeSkillUse.Length);
        
        return cpuProperty.listTypeSkillUse[indexRandom];
    }
}
