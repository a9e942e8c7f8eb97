/*
 * Store casts to this enum by numeric value, so member order matters.
 */
namespace SYMETRO.WP8Store
{
	public enum ProductType
	{
		Unknown,
		Durable,
		Consumable
	}
}
