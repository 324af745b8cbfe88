/*
 * Drives one waiter from a player's gamepad: two input axes set the speeds of the two slider-joint
 * arm motors, and a third pushes the body sideways. It also feeds each frame's horizontal movement
 * to the animator and switches on panic once the food falls below the bow tie. SetPlayerBelonging
 * must run before Update so the axis names exist.
 */
using UnityEngine;

public class WaiterMovement : MonoBehaviour
{
    JointMotor2D leftArmMotor;
    JointMotor2D rightArmMotor;
    SliderJoint2D leftArm, rightArm;
    Rigidbody2D body;
    public float armSpeed, legForce;

    private string leftString, rightString, triggerString;
    int player;
    public SpriteRenderer bowTie;
    Transform food;
    Animator anim;
    public bool foodOnPlate = false;
    float xPos;
    // Use this for initialization
    void Start()
    {

        leftArm = GetComponents<SliderJoint2D>()[0];
        rightArm = GetComponents<SliderJoint2D>()[1];
        // JointMotor2D is a struct, so these copies are edited in Update and assigned back to the
        // joints to take effect.
        leftArmMotor = leftArm.motor;
        rightArmMotor = rightArm.motor;

        body = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        xPos = transform.position.x;
        food = FindObjectOfType<Food>().GetComponent<Transform>();
    }

    public void SetPlayerBelonging(int player)
    {
        switch (player)
        {
            case 0:
                leftString = "LeftArm1";
                rightString = "RightArm1";
                triggerString = "Triggers1";
                break;
            case 1:
                leftString = "LeftArm2";
                rightString = "RightArm2";
                triggerString = "Triggers2";
                break;
            case 2:
                leftString = "LeftArm3";
                rightString = "RightArm3";
                triggerString = "Triggers3";
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        leftArmMotor.motorSpeed = Input.GetAxis(leftString) * armSpeed;
        rightArmMotor.motorSpeed = Input.GetAxis(rightString) * armSpeed;

        leftArm.motor = leftArmMotor;
        rightArm.motor = rightArmMotor;

        body.AddForce(new Vector2(Input.GetAxis(triggerString) * legForce, 0));
        // Walkspeed is the absolute x distance moved since the last frame, for example 0.03 for a
        // step from 1.00 to 0.97.
        anim.SetFloat("Walkspeed", Mathf.Abs(transform.position.x - xPos));
        xPos = transform.position.x;
        if (food.position.y < bowTie.transform.position.y)
        {
            anim.SetBool("Panic", true);
        }
    }

}
