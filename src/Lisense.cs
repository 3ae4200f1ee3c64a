/*
 * Plain field holders for licence and product data. Every Lisense field starts null. Product
 * starts with four activate/deactivate captions filled through StringLookup at construction, and
 * all its other fields start null.
 */
using Resources2;

namespace GalreNor
{
    public class Lisense
    {
        public string Product;
        public string Plan;
        public string email_id;
        public string machine_id;
        public string serial_no;
        public string start_date;
        public string expire_date;
        /// <summary>
        /// The About dialog shows this text as it is, with null shown as blank.
        /// </summary>
        public string STATUS;
        public string signature;
    }

    public class Product
    {
        public string pd_title;
        public string pd_version;
        public string pd_buyurl;
        public string pd_sales;
        public string pd_support;
        public string pd_helpurl;
        public string pd_support_url;
        public string pd_about_url;
        public string pd_contact_url;
        public string pd_demo_url;
        /// <summary>
        /// Evaluated once for each new Product, so every instance gets these captions even if
        /// nothing else is set.
        /// </summary>
        public string pd_activate = StringLookup.GetString(20868);
        public string pd_deActivate = StringLookup.GetString(20612);
        public string frm1_activate = StringLookup.GetString(20880);
        public string frm1_deActivate = StringLookup.GetString(20816);
        public string olm_grid_header_from_eng;
        public string olm_grid_header_to_eng;
        public string olm_grid_header_date_eng;
        public string olm_grid_header_from_fr;
        public string olm_grid_header_to_fr;
        public string olm_grid_header_date_fr;
        public string olm_grid_header_from_ge;
        public string olm_grid_header_to_ge;
        public string olm_grid_header_from_it;
        public string olm_grid_header_to_it;
        public string olm_grid_header_from_sp;
        public string olm_grid_header_to_sp;
    }
}
