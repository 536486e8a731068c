/*
 * Plain data classes with public get/set properties describe kitchens, points of sale, cash
 * registers, rounding, VAT, order types, cooking place types, tax settings, payment types and
 * fiscal records. They nest by reference: a pointOfSale holds a cashRegister, and each tax list
 * row holds an orderType, a cookingPlaceType, both or neither, next to a tax system string. Every
 * tax row also carries two WPF Visibility values, so a bound view can show or hide its order and
 * cooking parts row by row. Only fiscalInfo declares a constructor; the other classes use the
 * default one and their setters.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace OrderCheck.Windows.Departments.GUI
{
    public class kitchenInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        public bool isActive { get; set; }
        public bool autoChangeStatus { get; set; }
        /// <summary>
        /// Kept as text rather than a number or TimeSpan, so any parsing or validation falls to the
        /// code that reads it.
        /// </summary>
        public string autoCompleteInterval { get; set; }
        public bool needPrintDeliverySticker { get; set; }
        public bool needPrintServiceCheque { get; set; }
    }
    public class pointOfSale
    {
        public string id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// The property and its type share the name cashRegister; C# resolves which one is meant
        /// from context.
        /// </summary>
        public cashRegister cashRegister {get; set;}
        public bool isDefault { get; set; }
        public string receiptPrinter {get; set; }
        public string conception { get; set; }
    }
    public class cashRegister
    {
        public string id { get; set; }
        public string name { get; set; }
        public string agentId { get; set; }
        public string number { get; set; }
        public string agentName { get; set; }
    }
    public class roundSettings
    {
        public string minimumDenomination { get; set; }
        public string moneyPrecision { get; set; }
        public bool roundCostForGuests { get; set; }
        public bool roundPricePerUnitForGuests { get; set; }
    }
    public class vatsInfo
    {
        public string id { get; set; }
        public string name { get; set; }
    }
    public class orderType
    {
        public string id { get; set; }
        public string name { get; set; }
    }
    public class cookingPlaceType
    {
        public string id { get; set; }
        public string name { get; set; }
        public string normal { get; set; }
        public string peak { get; set; }
        public string committentId { get; set; }
        public string committent { get; set; }
    }
    public class taxSettings
    {
        /// <summary>
        /// These hold plain strings, unlike the taxesList row classes below, which hold whole
        /// orderType and cookingPlaceType objects.
        /// </summary>
        public string CookingPlaceType { get; set; }
        public string OrderType { get; set; }
        public string taxSystem { get; set; }
    }
    public class taxesListOrderTypeWithCookingPlace
    {
        public orderType orderType { get; set; }
        public cookingPlaceType cookingPlaceType { get; set; }
        public string taxSystem { get; set; }
        /// <summary>
        /// Visibility.Visible is the enum's zero value, so a row whose order and cooking are never
        /// set shows both.
        /// </summary>
        public Visibility order { get; set; }
        public Visibility cooking { get; set; }
    }
    public class taxesListOrderType
    {
        public orderType orderType { get; set; }
        public string taxSystem { get; set; }
        public Visibility order { get; set; }
        public Visibility cooking { get; set; }
    }
    public class taxesListCookingPlace
    {
        public cookingPlaceType cookingPlaceType { get; set; }
        public string taxSystem { get; set; }
        public Visibility order { get; set; }
        public Visibility cooking { get; set; }
    }
    public class taxesList
    {
        public string taxSystem { get; set; }
        public Visibility order { get; set; }
        public Visibility cooking { get; set; }
    }
    public class paymentType
    {
        public string id { get; set; }
        public string name { get; set; }
        public bool enabled { get; set; }
    }
    public class fiscalInfo
    {
        public string pointOfSale { get; set; }
        public string name { get; set; }
        public string ffd { get; set; }
        public string id { get; set; }
        public string mainTerminal { get; set; }
        public string agentId { get; set; }
        public string agentName { get; set; }
        public bool isDefault { get; set; }
        public string conception { get; set; }
        public string receiptPrinter { get; set; }
        public bool deleted { get; set; }


        /// <summary>
        /// Most arguments are strings taken by position and their order differs from the property
        /// order, so swapping two of them still compiles but fills the wrong fields.
        /// </summary>
        public fiscalInfo(string PointOfSale, string Name, string Ffd, string Id, string MainTerminal, string AgentId, bool IsDefault, string Conception, string ReceiptPrinter, string agentName, bool deleted)
        {
            pointOfSale = PointOfSale;
            name = Name;
            ffd = Ffd;
            id = Id;
            mainTerminal = MainTerminal;
            agentId = AgentId;
            isDefault = IsDefault;
            conception = Conception;
            receiptPrinter = ReceiptPrinter;
            // The parameter has the same name as the property, so this. is needed; without it the
            // parameter would be assigned to itself and the property would stay null.
            this.agentName = agentName;
            this.deleted = deleted;
        }
    }
}
