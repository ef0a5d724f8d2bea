/*
 * Spins a UI wheel to a randomly picked reward slot. StartSpin picks a duration and an item from
 * the SpinWheelSetup on RewardSpinScript, then computes a total angle of whole turns plus the
 * item's slot. A coroutine eases the z rotation along an animation curve while bending the sound
 * pitch. At the end it snaps to the exact angle, writes the item to RewardSpinScript, and tells
 * RewardSpinUIHandler to show the reward and add money.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace VALRABEX.Plugins.RewardSpin
{
    public class SpinWheel : MonoBehaviour
    {

        private bool spinning;
        private float anglePerItem;
        private int randomTime;
        private int itemNumber;
        [Header("Звук вращения")]
        public AudioSource soundWheel;
        [Header("Кривая анимации")]
        public bool useRandom;
        public AnimationCurve animationCurveSound;
        public AnimationCurve animationCurve;
        public List<AnimationCurve> animationCurves;
        [Header("Объект который вращаем")]
        private RectTransform transform;
        private static SpinWheel _instance;
        public static SpinWheel instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<SpinWheel>();
                }
                return _instance;
            }
        }
        void Start()
        {
            transform = GetComponent<RectTransform>();
            SetupWheel();
        }

        void SetupWheel()
        {
            spinning = false;
            // Integer division: 8 rewards give 45 degrees, 7 give 51, and an empty list throws.
            anglePerItem = 360 / RewardSpinScript.instance.spinWheelSetup.rewardsList.Length;
        }

        public void StartSpin()
        {
            if (!spinning)
            {
                // Int overload, so spinDurationMax is excluded; the spin lasts 5 times randomTime
                // seconds.
                randomTime = Random.Range(RewardSpinScript.instance.spinWheelSetup.spinDurationMin, RewardSpinScript.instance.spinWheelSetup.spinDurationMax);

                itemNumber = RewardSpinScript.instance.spinWheelSetup.GetRandItem();

                // speed*360*randomTime is always whole turns, so the slot angle alone decides
                // where the wheel stops. For example, speed 2, randomTime 3 and item 2 at 45
                // degrees give 2160+90 = 2250, resting at 90.
                float maxAngle = RewardSpinScript.instance.spinWheelSetup.speed * 360 * randomTime + (itemNumber * anglePerItem);


                StartCoroutine(SpinTheWheel(5 * randomTime, maxAngle));
            }
        }

        IEnumerator SpinTheWheel(float time, float maxAngle)
        {
            spinning = true;
            float timer = 0.0f;
            float startAngle = transform.eulerAngles.z;
            // Making the target relative to the start angle means the final absolute angle equals
            // the value passed in, whatever rotation a previous spin left.
            maxAngle = maxAngle - startAngle;
            int animationCurveNumber = Random.Range(0, animationCurves.Count);
            if(useRandom)
            {
                Debug.Log("Animation Curve №" + animationCurveNumber);                
            }
            AnimationCurve animCurve = useRandom ? animationCurves[animationCurveNumber] : animationCurve;

            if(soundWheel)
            {
                soundWheel.loop = true;
                soundWheel.Play();
            }


            Vector3 tempEulerAngles = Vector3.zero;
            while (timer < time)
            {
                // The curve maps the elapsed fraction 0..1 to a fraction of the total angle; a
                // curve ending below 1 would jump at the final snap.
                float angle = maxAngle * animCurve.Evaluate(timer / time);
                tempEulerAngles.z = angle + startAngle; 
                transform.eulerAngles = tempEulerAngles;
              
                timer += Time.deltaTime;

                if(soundWheel)
                {
                    soundWheel.pitch = animationCurveSound.Evaluate(timer / time);
                }
                yield return 0;
            }
            // Snaps to the exact target, because the loop stops on a frame boundary rather than
            // exactly at the end.
            tempEulerAngles.z = maxAngle + startAngle;
            transform.eulerAngles = tempEulerAngles;
            spinning = false;

            if(soundWheel)
            {

                soundWheel.Stop();
            }
            RewardPlayer();
        }

        void RewardPlayer()
        {
            // Stored before SpinCompleted, which reads it to pick the popup title.
            RewardSpinScript.instance.itemNumber = itemNumber;
            Debug.Log(string.Format("Вы выйграли приз №{0}: {1}", itemNumber, RewardSpinScript.instance.rewardCount));
            RewardSpinUIHandler.instance.SpinCompleted();
            RewardSpinUIHandler.instance.AddMoney(RewardSpinScript.instance.rewardCount);
        }

    }
}
