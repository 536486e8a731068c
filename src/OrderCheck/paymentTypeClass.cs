/*
 * Describes the XML of one stored payment type so that XmlSerializer can turn it into an object.
 * Class r maps the root element r: each public property backed by a field reads the child element
 * of the same name, and eid reads an attribute of the root. rName holds the val and resId children
 * of name, and rDepartmentIds holds the i child of departmentIds. The auto-properties Xml,
 * deletedBrush, Type and Id are filled by paymentTypesFrame.getPaymentTypes after deserialization
 * to carry the raw XML and row data to the grid and the detail page.
 */
using Microsoft.Win32;
using System;
using System.Security.AccessControl;
using System.Windows;
using System.Xml.Serialization;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;

namespace OrderCheck
{
    public partial class paymentTypeClass
    {
        /// <remarks/>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
        public partial class r
        {

            /// <summary>
            /// Stays false when the element is absent, as XmlSerializer leaves unset members at
            /// their default.
            /// </summary>
            private bool processAsDiscountField;

            /// <summary>
            /// Typed as object, so the element's content is taken without a fixed shape.
            /// </summary>
            private object categoryMappingField;

            /// <summary>
            /// The detail page reads this flag from the raw XML rather than from this field.
            /// </summary>
            private bool canDisplayChangeField;

            /// <summary>
            /// Also shown on the detail page, again read from the raw XML.
            /// </summary>
            private bool combinableField;

            /// <summary>
            /// Null when the XML has no name element; getPaymentTypes dereferences it, so such a
            /// row ends in that method's catch and is skipped.
            /// </summary>
            private paymentTypeClass.rName nameField;

            /// <summary>
            /// The detail page shows a placeholder when this element is missing.
            /// </summary>
            private string paymentGroupField;

            /// <summary>
            /// Kept as plain text with no check on its value.
            /// </summary>
            private string paymentMethodField;

            /// <summary>
            /// Like every bool here, it accepts the XML text true, false, 1 or 0; any other text
            /// fails the whole record's deserialization.
            /// </summary>
            private bool printChequeField;

            /// <summary>
            /// Shown as a check box on the detail page.
            /// </summary>
            private bool printNonFiscalChequeField;

            /// <summary>
            /// Shown as a check box on the detail page.
            /// </summary>
            private bool setExactSumField;

            /// <summary>
            /// Unsigned: a negative value, or one above 4294967295, makes deserialization fail and
            /// the record is dropped.
            /// </summary>
            private uint revisionField;

            /// <summary>
            /// getPaymentTypes uses this to decide on the strikethrough; deleted records are still
            /// listed.
            /// </summary>
            private bool deletedField;

            /// <summary>
            /// Taken from the XML element; it is separate from Id, which holds the database row id.
            /// </summary>
            private string idField;

            /// <summary>
            /// Stored as a byte, so a value above 255 fails deserialization of the whole record.
            /// </summary>
            private byte checksNumberField;

            /// <summary>
            /// Plain flag, false when absent.
            /// </summary>
            private bool printErrorMessagesField;

            /// <summary>
            /// Byte range 0 to 255.
            /// </summary>
            private byte outletNumberField;

            /// <summary>
            /// Byte range 0 to 255.
            /// </summary>
            private byte defaultNumberField;

            /// <summary>
            /// Plain flag, false when absent.
            /// </summary>
            private bool prepaidOnlyField;

            /// <summary>
            /// Byte range 0 to 255.
            /// </summary>
            private byte departmentCodeField;

            /// <summary>
            /// Plain flag, false when absent.
            /// </summary>
            private bool showSignatureConfirmationField;

            /// <summary>
            /// Copy count as a byte, 0 to 255.
            /// </summary>
            private byte cashMemoChequeCopiesCountField;

            /// <summary>
            /// Plain flag, false when absent.
            /// </summary>
            private bool openCashDrawerOnPayField;

            /// <summary>
            /// Null when the element is absent.
            /// </summary>
            private string chequeCaptionField;

            /// <summary>
            /// Kept as text rather than an enum, so any value deserializes.
            /// </summary>
            private string paymentProcessingTypeField;

            /// <summary>
            /// Plain flag, false when absent.
            /// </summary>
            private bool hideInFrontField;

            /// <summary>
            /// Null when there is no departmentIds element.
            /// </summary>
            private paymentTypeClass.rDepartmentIds departmentIdsField;

            /// <summary>
            /// Plain flag, false when absent.
            /// </summary>
            private bool canBeCreatedExternallyField;

            /// <summary>
            /// Read from the eid attribute of the root, not from a child element.
            /// </summary>
            private string eidField;

            /// <summary>
            /// Raw XML of the database row, set by getPaymentTypes and parsed again by the
            /// paymentType page.
            /// </summary>
            public string Xml { get; set; }
            /// <summary>
            /// Set to strikethrough only for deleted records and left null otherwise.
            /// </summary>
            public TextDecorationCollection deletedBrush { get; set; }
            /// <summary>
            /// Copied from the type column of the database row.
            /// </summary>
            public string Type { get; set; }
            /// <summary>
            /// Database row id, shown in idBox on the detail page.
            /// </summary>
            public string Id { get; set; }


            /// <remarks/>
            public bool processAsDiscount
            {
                // Each property here passes straight through to its backing field with no checks,
                // so it holds whatever XmlSerializer or getPaymentTypes wrote.
                get
                {
                    return this.processAsDiscountField;
                }
                set
                {
                    this.processAsDiscountField = value;
                }
            }

            /// <remarks/>
            public object categoryMapping
            {
                get
                {
                    return this.categoryMappingField;
                }
                set
                {
                    this.categoryMappingField = value;
                }
            }

            /// <remarks/>
            public bool canDisplayChange
            {
                get
                {
                    return this.canDisplayChangeField;
                }
                set
                {
                    this.canDisplayChangeField = value;
                }
            }

            /// <remarks/>
            public bool combinable
            {
                get
                {
                    return this.combinableField;
                }
                set
                {
                    this.combinableField = value;
                }
            }

            /// <remarks/>
            public paymentTypeClass.rName name
            {
                // May return null; see nameField.
                get
                {
                    return this.nameField;
                }
                set
                {
                    this.nameField = value;
                }
            }

            /// <remarks/>
            public string paymentGroup
            {
                get
                {
                    return this.paymentGroupField;
                }
                set
                {
                    this.paymentGroupField = value;
                }
            }

            /// <remarks/>
            public string paymentMethod
            {
                get
                {
                    return this.paymentMethodField;
                }
                set
                {
                    this.paymentMethodField = value;
                }
            }

            /// <remarks/>
            public bool printCheque
            {
                get
                {
                    return this.printChequeField;
                }
                set
                {
                    this.printChequeField = value;
                }
            }

            /// <remarks/>
            public bool printNonFiscalCheque
            {
                get
                {
                    return this.printNonFiscalChequeField;
                }
                set
                {
                    this.printNonFiscalChequeField = value;
                }
            }

            /// <remarks/>
            public bool setExactSum
            {
                get
                {
                    return this.setExactSumField;
                }
                set
                {
                    this.setExactSumField = value;
                }
            }

            /// <remarks/>
            public uint revision
            {
                get
                {
                    return this.revisionField;
                }
                set
                {
                    this.revisionField = value;
                }
            }

            /// <remarks/>
            public bool deleted
            {
                // Read by getPaymentTypes to choose between its two branches.
                get
                {
                    return this.deletedField;
                }
                set
                {
                    this.deletedField = value;
                }
            }

            /// <remarks/>
            public string id
            {
                get
                {
                    return this.idField;
                }
                set
                {
                    this.idField = value;
                }
            }

            /// <remarks/>
            public byte checksNumber
            {
                get
                {
                    return this.checksNumberField;
                }
                set
                {
                    this.checksNumberField = value;
                }
            }

            /// <remarks/>
            public bool printErrorMessages
            {
                get
                {
                    return this.printErrorMessagesField;
                }
                set
                {
                    this.printErrorMessagesField = value;
                }
            }

            /// <remarks/>
            public byte outletNumber
            {
                get
                {
                    return this.outletNumberField;
                }
                set
                {
                    this.outletNumberField = value;
                }
            }

            /// <remarks/>
            public byte defaultNumber
            {
                get
                {
                    return this.defaultNumberField;
                }
                set
                {
                    this.defaultNumberField = value;
                }
            }

            /// <remarks/>
            public bool prepaidOnly
            {
                get
                {
                    return this.prepaidOnlyField;
                }
                set
                {
                    this.prepaidOnlyField = value;
                }
            }

            /// <remarks/>
            public byte departmentCode
            {
                get
                {
                    return this.departmentCodeField;
                }
                set
                {
                    this.departmentCodeField = value;
                }
            }

            /// <remarks/>
            public bool showSignatureConfirmation
            {
                get
                {
                    return this.showSignatureConfirmationField;
                }
                set
                {
                    this.showSignatureConfirmationField = value;
                }
            }

            /// <remarks/>
            public byte cashMemoChequeCopiesCount
            {
                get
                {
                    return this.cashMemoChequeCopiesCountField;
                }
                set
                {
                    this.cashMemoChequeCopiesCountField = value;
                }
            }

            /// <remarks/>
            public bool openCashDrawerOnPay
            {
                get
                {
                    return this.openCashDrawerOnPayField;
                }
                set
                {
                    this.openCashDrawerOnPayField = value;
                }
            }

            /// <remarks/>
            public string chequeCaption
            {
                get
                {
                    return this.chequeCaptionField;
                }
                set
                {
                    this.chequeCaptionField = value;
                }
            }

            /// <remarks/>
            public string paymentProcessingType
            {
                get
                {
                    return this.paymentProcessingTypeField;
                }
                set
                {
                    this.paymentProcessingTypeField = value;
                }
            }

            /// <remarks/>
            public bool hideInFront
            {
                get
                {
                    return this.hideInFrontField;
                }
                set
                {
                    this.hideInFrontField = value;
                }
            }

            /// <remarks/>
            public paymentTypeClass.rDepartmentIds departmentIds
            {
                get
                {
                    return this.departmentIdsField;
                }
                set
                {
                    this.departmentIdsField = value;
                }
            }

            /// <remarks/>
            public bool canBeCreatedExternally
            {
                get
                {
                    return this.canBeCreatedExternallyField;
                }
                set
                {
                    this.canBeCreatedExternallyField = value;
                }
            }

            /// <remarks/>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string eid
            {
                // Null when the root element has no eid attribute.
                get
                {
                    return this.eidField;
                }
                set
                {
                    this.eidField = value;
                }
            }
        }

        /// <remarks/>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class rName
        {

            /// <summary>
            /// Text of name/val; null if absent.
            /// </summary>
            private string valField;

            /// <summary>
            /// Text of name/resId, used as the display name when val is missing.
            /// </summary>
            private string resIdField;

            /// <remarks/>
            public string val
            {
                // getPaymentTypes overwrites this with resId when val is null and resId is set.
                get
                {
                    return this.valField;
                }
                set
                {
                    this.valField = value;
                }
            }

            /// <remarks/>
            public string resId
            {
                get
                {
                    return this.resIdField;
                }
                set
                {
                    this.resIdField = value;
                }
            }
        }

        /// <remarks/>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class rDepartmentIds
        {

            /// <summary>
            /// Text of the i element inside departmentIds.
            /// </summary>
            private string iField;

            /// <remarks/>
            public string i
            {
                get
                {
                    return this.iField;
                }
                set
                {
                    this.iField = value;
                }
            }
        }
    }
}
