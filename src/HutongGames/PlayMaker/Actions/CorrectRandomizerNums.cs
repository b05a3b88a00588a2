/*
 * Reads the number shown by a picked object from its name and compares it with the wanted number.
 * Streak counters of correct and wrong picks are kept in FSM variables, and replayEv is sent once
 * a streak grows too long.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Monster_GameObject")]
    public class CorrectRandomizerNums : FsmStateAction
    {
        public FsmGameObject num;
        public FsmInt corrNum;
        public FsmInt uncorrNum;
        public FsmInt needNum;
        public FsmEvent replayEv;

        private GameObject go;
        private bool isCorrect;

        public override void OnEnter()
        {
            go = num.Value;
            // The first character gives the digit, and a '0' as second character means 10. So
            // "10_NUM" gives 10 and "3_NUM" gives 3. A non-digit first character makes int.Parse
            // throw, and a one-character name fails on the index.
            int number = int.Parse(go.name[0].ToString());

            if (go.name[1] == '0')
                number = 10;
            isCorrect = number == needNum.Value;

            // Each counter resets the other, so only picks in a row count. The third correct pick
            // in a row finds corrNum at 2 and sends replayEv without raising it further; wrong
            // picks behave the same way.
            if (isCorrect)
            {
                if (corrNum.Value > 1)
                {
                    Fsm.Event(replayEv);
                }
                else
                {                    
                    corrNum.Value += 1;
                    uncorrNum.Value = 0;
                }
            }
            else
            {
                if (uncorrNum.Value > 1)
                {
                    Fsm.Event(replayEv);
                }
                else
                {                    
                    uncorrNum.Value += 1;
                    corrNum.Value = 0;
                }
            }
            Finish();
        }
    }
}
