using PetShop.Model;

public partial class Comm_ShoppingCart
{
    protected ProfileCommon Profile { get { return (ProfileCommon)Context.Profile; } }
}
