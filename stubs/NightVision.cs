// Stands in for the Advanced Night Vision camera effect: the behaviour's enabled flag is the effect.
namespace AdvancedNightVision
{
	public class DemoAdvancedNightVision : UnityEngine.MonoBehaviour { }
}
