/*
 * Shows a health bar filled to CurrentHealth over TotalHealth and a row of point icons driven by
 * CurrentPoints.
 */
using UnityEngine;
using UnityEngine.UI;
public class HealthSystem : MonoBehaviour
{
    public Image HealthBarFillImage;
    public Image[] Points;
	// Use this for initialization
	void Start ()
    {
	
	}


    public void SetReferanceHealth(float TotalHealth, float CurrentHealth,int TotalPoints, int CurrentPoints)
    {
        HealthBarFillImage.fillAmount = CurrentHealth / TotalHealth;
        for (int i = 0; i < Points.Length; i++)
        {
            // Icons below index CurrentPoints fade in over one second and the rest vanish within
            // 0.01 s, so CurrentPoints 2 lights icons 0 and 1.
            if (i < CurrentPoints)
            {
                Points[i].CrossFadeAlpha(1f, 1f, true);
            }
            
            else
            {
                Points[i].CrossFadeAlpha(0f, 0.01f, true);
            }
        }
    }
}
