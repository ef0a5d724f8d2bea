/*
 * Asset holding the wheel's rewards, turn speed and duration bounds. It picks a reward index
 * either weighted by each item's chance or uniformly.
 */
using UnityEngine;

namespace VALRABEX.Plugins.RewardSpin
{
    public class SpinWheelSetup : ScriptableObject
    {
        [Header("Награды")]
        public RewardItem[] rewardsList;
        [Header("Скорость вращения")]
        public int speed;
        [Header("Границы продолжительности вращения")]
        public int spinDurationMin;
        public int spinDurationMax;
        [Header("Использовать ли шансы")]
        public bool useChances = true;

        
        public int GetReward(int id)
        {            
            // The id is clamped into range: -1 reads item 0, and 10 with 8 items reads item 7.
            return rewardsList[Mathf.Clamp(id,0,rewardsList.Length - 1)].count;
        }

        public int GetRandItem()
        {
            if (useChances)
            {
                // Weighted pick: chances 5, 3 and 2 give a total of 10 and a value in 0..9. A
                // value of 6 misses item 0's range 0..4 and lands in item 1's range 5..7. If every
                // chance is 0, the loop finds nothing and 0 is returned.
                int value = Random.Range(0, GetTotalChanceSum());
                int sum = 0;
                for (int i = 0; i < rewardsList.Length; ++i)
                {
                    if (sum <= value && value < sum + rewardsList[i].chance)
                    {
                        return i;
                    }
                    sum += rewardsList[i].chance;
                }
            }
            else
            {
                return Random.Range(0, rewardsList.Length);
            }

           return 0;
        }

        private int GetTotalChanceSum()
        {
            int sum = 0;
            for (int i = 0; i < rewardsList.Length; ++i)
            {
                sum += rewardsList[i].chance;
            }
            return sum;
        }
    }

}
