/*
 * Aims a crosshair at the mouse and fires a bomb on click, with a one-second reload. Update
 * latches clicks. FixedUpdate moves the crosshair, toggles the bomb and muzzle flash, updates the
 * reload and then clears the latch, so each click is used once.
 */
using UnityEngine;

public class Shooter : MonoBehaviour
{
    [SerializeField] private GameObject mobileDestroyer;
    [SerializeField] private GameObject crossHair;
    [SerializeField] private GameObject bombIcon;
    [SerializeField] private GameObject musssleFlash;
    private float bombTime;
    private bool canShoot;
    private bool clicked;

    private void Update()
    {
        // A click is read every frame and kept for the next physics step.
        if (Input.GetMouseButtonDown(0))
        {
            clicked = true;
        }
    }
    private void FixedUpdate()
    {
        // The z passed is the depth from the camera to this object, so the mouse maps onto this
        // object's plane.
        Vector3 screenPos = Camera.main.ScreenToWorldPoint(new Vector3(-(Camera.main.transform.position.x - Input.mousePosition.x), Input.mousePosition.y, -(Camera.main.transform.position.z - this.transform.position.z)));
        ShootingMechanics(screenPos);
        // Runs after ShootingMechanics so the shot sees canShoot before it is cleared.
        bombReloader();
        clicked = false;
    }
    private void ShootingMechanics(Vector3 mousePosition)
    {
        crossHair.transform.position = new Vector3(mousePosition.x, crossHair.transform.position.y, mousePosition.z);
        // The bomb collider is active only for the physics step that reads the click.
        if (clicked && canShoot == true)
        {
            musssleFlash.SetActive(true);
            mobileDestroyer.SetActive(true);
        }
        else
        {
            mobileDestroyer.SetActive(false);
            musssleFlash.SetActive(false);
        }
    }

    private void bombReloader()
    {
        if (clicked && canShoot == true)
        {
            bombTime = 1;
            canShoot = false;
        }
        bombTime-= Time.deltaTime;
        // canShoot starts false, but bombTime starts at zero, so shooting is allowed from the
        // first step.
        if (bombTime <= 0)
        {
            canShoot = true;
        }
        bombIcon.SetActive(canShoot);
    }
}
