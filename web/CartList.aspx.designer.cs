using PetShop.Model;

public partial class CartList
{
    protected ProfileCommon Profile { get { return (ProfileCommon)Context.Profile; } }
}
