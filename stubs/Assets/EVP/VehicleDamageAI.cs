// Stand-in for the AI variant of the Edy's Vehicle Physics damage: it reports impacts as VehicleDamage does.
namespace EVP
{
	public class VehicleDamageAI : VehicleDamage
	{
	}
}
