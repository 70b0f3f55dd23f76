/*
 * Fills the base view's field list with eight contact fields and no attachments.
 */
using TORTEZA.SysMessagingItems;

namespace SysPreviewControls.UserControls.Contacts
{
    /// <summary>
    /// Shows a contact's names, company, phone numbers and categories.
    /// </summary>
    public class DetailContactView : DetailItemView
    {
        public void AssignValues(ContactItem p_Item)
        {
            // Null attachments keep the base view's attachment list empty and hidden. Names and
            // values alternate, so there are eight pairs.
            ShowValues(null, "Full Name", p_Item.FullName, "File As", p_Item.FileAs, "Company", p_Item.CompanyName,
                "Business Phone", p_Item.BusinessTelephoneNumber, "Business Fax", p_Item.BusinessFaxNumber,
                "Home Phone", p_Item.HomeTelephoneNumber, "Mobile Phone", p_Item.MobileTelephoneNumber,
                "Categories", p_Item.Categories);
        }
    }
}
