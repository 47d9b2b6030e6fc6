using System.Web;
using System.Web.Profile;

namespace PetShop.Model
{
    /// <summary>The visitor's profile: the cart and the wish list, kept by YX_ProfileProvider; new ProfileCommon() is the
    /// current visitor's. Web.config names it in &lt;profile inherits="PetShop.Model.ProfileCommon"&gt;; Mono then builds a
    /// global ProfileCommon derived from it, whose instances Context.Profile gives. A global one here would clash with that,
    /// so it lives in the namespace that every file using the profile imports.</summary>
    public class ProfileCommon : ProfileBase
    {
        public ProfileCommon()
        {
            HttpContext c = HttpContext.Current;
            if (c == null) return;
            bool auth = c.Request.IsAuthenticated;
            Initialize(auth ? c.User.Identity.Name : c.Request.AnonymousID, auth);
        }

        [SettingsAllowAnonymous(true)]
        public Cart ShoppingCart { get { return Get("ShoppingCart"); } }

        [SettingsAllowAnonymous(true)]
        public Cart WishList { get { return Get("WishList"); } }

        Cart Get(string name)
        {
            Cart c = GetPropertyValue(name) as Cart ?? new Cart();
            SetPropertyValue(name, c); // the caller may change it: marked so that Save() writes it
            return c;
        }

        public ProfileCommon GetProfile(string userName) { return (ProfileCommon)Create(userName); }
    }
}
