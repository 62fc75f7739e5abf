/*
 * Plays one Round of commands strictly one after another. ExecCmd advances the index and hands
 * that command to the CmdProcessor with cbPlayCmd as its completion callback, and cbPlayCmd calls
 * ExecCmd again. Once the index passes the last command, the round callback runs; an empty round
 * runs it at once.
 */
using System;
using UnityEngine;
using Common;

namespace FightModule
{
    public class ControlCentre
    {
        FightInterface _FI = new FightInterface();

        private Action cbPlayRound;

        Round round;
        CmdProcessor processor;

        public ControlCentre()
        {
            processor = new CmdProcessor(this);
            
        }

        int cmdIdx = -1;

        private void ExecCmd()
        {
            cmdIdx++;
            if (round.Count <= cmdIdx)
            {
                if (null != cbPlayRound)
                {
                    cbPlayRound();
                }
                return;
            }
            processor.PlayCmd(round[cmdIdx], cbPlayCmd);
        }
        private void cbPlayCmd()
        {
            ExecCmd();
        }
        public void Update()
        {
            processor.Update();
        }
        public FightInterface FI
        {
            get
            {
                return _FI;
            }
        }

        public void PlayRound(Round r, System.Action cb)
        {
            round = r;
            cbPlayRound = cb;
            // Resetting to -1 makes the first ExecCmd play index 0.
            cmdIdx = -1;
            ExecCmd();
        }
    }
}
