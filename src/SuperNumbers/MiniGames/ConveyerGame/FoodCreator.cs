/*
 * Spawns food objects from a prefab under the owner, one every 0.3 seconds. Each spawns at a
 * random x and depth with y fixed at -2000. OnEnter starts the CreateFood coroutine and then calls
 * Finish.
 */
using System.Collections;
using HutongGames.PlayMaker;
using UnityEngine;

namespace SuperNumbers.MiniGames.ConveyerGame
{
    public class FoodCreator : FsmStateAction
    {
        public FsmOwnerDefault gameObject;
        public FsmGameObject foodPrefab;
        public FsmInt currentPlayableIndex;

        private readonly Vector3 scale = new Vector3(1.25f, 1.25f, 0.1f);

        public override void OnEnter()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            StartCoroutine(CreateFood(go.transform));

            Finish();
        }

        private IEnumerator CreateFood(Transform parent)
        {
            // Runs currentPlayableIndex times; for example, 3 gives passes 0 to 2. The bound is
            // reread on each pass, and zero or less spawns nothing.
            for (int i = 0; i <= currentPlayableIndex.Value - 1; i++)
            {
                Vector3 foodStartPosition = new Vector3(Random.Range(-1000f, 1000f), -2000, Random.Range(-350, -1500f));
                GameObject createdFood = GameObject.Instantiate(foodPrefab.Value);
                createdFood.transform.SetParent(parent);
                // Set after parenting, so the scale is relative to the parent; the position below
                // is given in world space.
                createdFood.transform.localScale = scale;
                createdFood.transform.position = foodStartPosition;
                // Activated explicitly, so an inactive prefab still produces active copies.
                createdFood.SetActive(true);
                yield return new WaitForSeconds(0.3f);
            }
        }
    }
}
