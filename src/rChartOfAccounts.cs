/*
 * Holds the account references used for bookkeeping, one for each purpose: cash registers, cash in
 * transit, advances, suppliers, revenue, salary, staff meals, client deposits and discounts. Every
 * value is a string, and each property maps to a child element of the same name, written in
 * declaration order. Nothing here checks that an account is present or consistent with the others.
 * The class only moves values between XML and code.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.SerializableAttribute()]
public class rChartOfAccounts {
    
    /// <summary>
    /// Account references are plain strings. A null value leaves its element out on write, and a
    /// missing element reads back as null. Callers must handle null for any account that is not
    /// set.
    /// </summary>
    private string cashRegistersAccountField;
    
    private string cashInTheWayField;
    
    private string moneyGivenOnAccountField;
    
    private string cashTakenOnAccountField;
    
    private string prepayAccountField;
    
    private string employeeCurrentLiabilitiesField;
    
    private string suppliersAccountField;
    
    private string suppliersAdvancePaymentAccountField;
    
    private string revenueIncomingField;
    
    private string salaryExpenseField;
    
    private string employeesFreeFoodField;
    
    private string clientDepositsField;
    
    /// <summary>
    /// revenuesWithoutDiscountsAccount and discountsAccount are separate entries. Neither is
    /// derived from the other or from revenueIncoming; each is read from its own element.
    /// </summary>
    private string revenuesWithoutDiscountsAccountField;
    
    private string discountsAccountField;
    
    public string cashRegistersAccount {
        get {
            return this.cashRegistersAccountField;
        }
        set {
            this.cashRegistersAccountField = value;
        }
    }
    
    public string cashInTheWay {
        get {
            return this.cashInTheWayField;
        }
        set {
            this.cashInTheWayField = value;
        }
    }
    
    public string moneyGivenOnAccount {
        get {
            return this.moneyGivenOnAccountField;
        }
        set {
            this.moneyGivenOnAccountField = value;
        }
    }
    
    public string cashTakenOnAccount {
        get {
            return this.cashTakenOnAccountField;
        }
        set {
            this.cashTakenOnAccountField = value;
        }
    }
    
    public string prepayAccount {
        get {
            return this.prepayAccountField;
        }
        set {
            this.prepayAccountField = value;
        }
    }
    
    public string employeeCurrentLiabilities {
        get {
            return this.employeeCurrentLiabilitiesField;
        }
        set {
            this.employeeCurrentLiabilitiesField = value;
        }
    }
    
    public string suppliersAccount {
        get {
            return this.suppliersAccountField;
        }
        set {
            this.suppliersAccountField = value;
        }
    }
    
    public string suppliersAdvancePaymentAccount {
        get {
            return this.suppliersAdvancePaymentAccountField;
        }
        set {
            this.suppliersAdvancePaymentAccountField = value;
        }
    }
    
    public string revenueIncoming {
        get {
            return this.revenueIncomingField;
        }
        set {
            this.revenueIncomingField = value;
        }
    }
    
    public string salaryExpense {
        get {
            return this.salaryExpenseField;
        }
        set {
            this.salaryExpenseField = value;
        }
    }
    
    public string employeesFreeFood {
        get {
            return this.employeesFreeFoodField;
        }
        set {
            this.employeesFreeFoodField = value;
        }
    }
    
    public string clientDeposits {
        get {
            return this.clientDepositsField;
        }
        set {
            this.clientDepositsField = value;
        }
    }
    
    public string revenuesWithoutDiscountsAccount {
        get {
            return this.revenuesWithoutDiscountsAccountField;
        }
        set {
            this.revenuesWithoutDiscountsAccountField = value;
        }
    }
    
    public string discountsAccount {
        get {
            return this.discountsAccountField;
        }
        set {
            this.discountsAccountField = value;
        }
    }
}
