/*
 * Attaches a character object to the player's grab point and later releases it, each step running
 * one second after its call through a coroutine. JoinObject shuts off the character's physics,
 * collider, navigation, behavior tree and optional Charactor script, parents it under the player's
 * Controller GrabPoint and triggers "Eat". UnJoinObject lowers and detaches it and re-enables
 * ObjectAnimator, but restores the character's components only when this object's name contains
 * "Cub".
 */
using BehaviorDesigner.Runtime;
using System.Collections;
using UnityEngine;

/// <summary>
/// 这是拖拽物体的脚本
/// </summary>
public class GrabObject : MonoBehaviour
{
    public CharacterJoint GrabJoin;

    //角色物体
    public GameObject PlayerObject;

    //角色动画
    public Animator ObjectAnimator;
    private Vector3 GrabPosition;

    public bool isDragAble = false;

    /// <summary>
    /// 角色绑定的动画
    /// </summary>
    public void JoinObject()
    {
        StartCoroutine(Grab());
    }

    private IEnumerator Grab()
    {
        yield return new WaitForSeconds(1f);
        if (PlayerObject.GetComponent<Charactor>())
        {
            PlayerObject.GetComponent<Charactor>().enabled = false;
        }
        // Unlike Charactor, these components are not checked first, so each must exist on
        // PlayerObject.
        PlayerObject.GetComponent<BehaviorTree>().enabled = false;
        PlayerObject.GetComponent<Rigidbody>().isKinematic = true;
        PlayerObject.GetComponent<Rigidbody>().useGravity = false;
        PlayerObject.GetComponent<CapsuleCollider>().enabled = false;
        PlayerObject.GetComponent<NavMeshAgent>().enabled = false;
        PlayerObject.transform.parent = GameObject.FindWithTag("Player").GetComponent<Controller>().GrabPoint;
        PlayerObject.transform.localPosition = GameObject.FindWithTag("Player").GetComponent<Controller>().GrabPoint.localPosition;
        // Sets the final pose relative to GrabPoint and replaces the position assigned just
        // before.
        PlayerObject.transform.localPosition = new Vector3(0.14f, 0.29f, -0.15f);
        PlayerObject.transform.localEulerAngles = new Vector3(26.07f, 280.3f, 347.37f);
        PlayerObject.transform.localScale = new Vector3(2, 2, 2);
        PlayerObject.GetComponent<Animator>().SetFloat("Walk", 0);
        PlayerObject.GetComponent<Animator>().SetTrigger("Eat");
    }

    /// <summary>
    /// 离开物体
    /// </summary>
    public void UnJoinObject()
    {
        StartCoroutine(dropObject());
    }

    private IEnumerator dropObject()
    {
        yield return new WaitForSeconds(1f);
        // PlayerObject is still a child of GrabPoint here, so this object's local position,
        // lowered by 0.4, is applied in GrabPoint's space. Clearing the parent afterwards keeps
        // the resulting world position.
        PlayerObject.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 0.4f, transform.localPosition.z);

        if (gameObject.name.Contains("Cub"))
        {
            if (PlayerObject.GetComponent<Charactor>())
            {
                PlayerObject.GetComponent<Charactor>().enabled = true;
            }
            // The body stays kinematic, so the gravity enabled next does not move it.
            PlayerObject.GetComponent<Rigidbody>().isKinematic = true;
            PlayerObject.GetComponent<Rigidbody>().useGravity = true;
            PlayerObject.GetComponent<CapsuleCollider>().enabled = true;
            PlayerObject.GetComponent<NavMeshAgent>().enabled = true;
            PlayerObject.GetComponent<BehaviorTree>().enabled = true;
            PlayerObject.transform.localScale = new Vector3(2, 2, 2);
            PlayerObject.GetComponent<Animator>().SetFloat("Walk", 1);
        }
        PlayerObject.transform.parent = null;
        ObjectAnimator.enabled = true;
    }
}
