using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Kitchen;
using OrderCheck.Model;
using OrderCheck.Windows.Departments.GUI;
using OrderCheck.Windows.Devices.restoreConfig;
using Xunit;

namespace OrderCheck.Tests
{
    public class TerminalConfigTests
    {
        // The device manager's row lookup: the item whose element name matches, null when absent.
        static object Find(r row, ItemsChoiceType1 type) =>
            Array.FindIndex(row.ItemsElementName, n => n == type) is int i && i >= 0 ? row.Items[i] : null;

        [Fact]
        public void DeviceRowsReadThroughTheModel()
        {
            using (var db = new TestDb())
            {
                db.Run("INSERT INTO Entities VALUES ('p1', 'Resto.CashServer.Data.Printer', @p0)",
                    "<r eid=\"p1\"><id>p1</id><deleted>false</deleted><agentId>a1</agentId><agentModel>PortWriterDriver</agentModel>" +
                    "<name><resId>KitchenPrinter</resId></name><driver cls=\"EscPosPrinterDriver\"><codePage>866</codePage></driver>" +
                    "<settings cls=\"PrinterSettings\"><portType>TCP</portType><hostPort>9100</hostPort><printerName>Bar</printerName></settings></r>");
                db.Run("INSERT INTO Entities VALUES ('cr1', 'Resto.CashServer.Data.CashRegister', @p0)",
                    "<r eid=\"cr1\"><id>cr1</id><agentId>a1</agentId><agentModel>AtolDriver</agentModel><friendlyName><val>Kassa</val></friendlyName>" +
                    "<name><val>Kassa 1</val></name><number>1</number><ofdProtocolVersion>1.2</ofdProtocolVersion>" +
                    "<paymentTypeToRegisterIdMappings><i><paymentType>cash</paymentType><registerId>1</registerId></i></paymentTypeToRegisterIdMappings>" +
                    "<cashDrawers><i><name>D1</name></i></cashDrawers><deleted>false</deleted></r>");
                db.Run("INSERT INTO Entities VALUES ('s1', 'Resto.CashServer.Data.ScaleDevice', @p0)",
                    "<r eid=\"s1\"><id>s1</id><deleted>true</deleted><agentId>a2</agentId><name><val>Scales</val></name><driver cls=\"CasDriver\"/></r>");

                var rows = SQLUsage.GetDatabase("SELECT * FROM Entities WHERE Type in ('Resto.CashServer.Data.Printer','Resto.CashServer.Data.CashRegister','Resto.CashServer.Data.ScaleDevice')", db.Open())
                    .ToDictionary(x => x.id, x => (r)new XmlSerializer(typeof(r)).Deserialize(new StringReader(x.xml)));

                var printer = rows["p1"];
                Assert.Equal("p1", printer.eid);
                Assert.Equal("KitchenPrinter", ((rName)Find(printer, ItemsChoiceType1.name)).resId);
                Assert.Equal("EscPosPrinterDriver", ((rDriver)Find(printer, ItemsChoiceType1.driver)).cls);
                Assert.False((bool)Find(printer, ItemsChoiceType1.deleted));
                var settings = (rSettings)Find(printer, ItemsChoiceType1.settings);
                Assert.Equal((ushort)9100, settings.Items[Array.IndexOf(settings.ItemsElementName, ItemsChoiceType.hostPort)]);
                Assert.Equal("Bar", settings.Items[Array.IndexOf(settings.ItemsElementName, ItemsChoiceType.printerName)]);

                var register = rows["cr1"];
                Assert.Equal("Kassa", ((rFriendlyName)Find(register, ItemsChoiceType1.friendlyName)).val);
                Assert.Equal("AtolDriver", Find(register, ItemsChoiceType1.agentModel));
                Assert.Equal((ushort)1, Find(register, ItemsChoiceType1.number));
                Assert.False((bool)Find(register, ItemsChoiceType1.deleted));

                var scales = rows["s1"];
                Assert.True((bool)Find(scales, ItemsChoiceType1.deleted));
                Assert.Equal("a2", Find(scales, ItemsChoiceType1.agentId));
                Assert.Null(Find(scales, ItemsChoiceType1.agentModel));
            }
        }
    
        [Fact]
        public void TaxSettingsOfAGroupAreReadPerOrderTypeAndCookingPlace()
        {
            var tax = XDocument.Parse("<r><taxationSystemsSettings>" +
                "<taxSystemsByOrderType><k>ot1</k><v>OSN</v><k>ot2</k><v>USN_INCOME</v></taxSystemsByOrderType>" +
                "<taxSystemsByCookingPlaceType><k>cp1</k><v>PATENT</v><k>cp1</k><v>OSN</v></taxSystemsByCookingPlaceType>" +
                "<taxSystemsByOrderTypeAndCookingPlaceType><k>cp1</k><v><k>ot1</k><v>ENVD</v><k>ot2</k><v>OSN</v></v></taxSystemsByOrderTypeAndCookingPlaceType>" +
                "</taxationSystemsSettings></r>").Root.Elements("taxationSystemsSettings");

            var byOrderType = scripts.taxSettingsOrderType(tax.Elements("taxSystemsByOrderType"));
            Assert.Equal(new[] { "ot1:OSN", "ot2:USN_INCOME" }, byOrderType.Select(x => x.OrderType + ":" + x.taxSystem));
            Assert.All(byOrderType, x => Assert.Null(x.CookingPlaceType));

            var both = scripts.taxSettingsCookingPlaceAndOrderType(tax.Elements("taxSystemsByOrderTypeAndCookingPlaceType"));
            Assert.Equal(new[] { "cp1/ot1:ENVD", "cp1/ot2:OSN" }, both.Select(x => x.CookingPlaceType + "/" + x.OrderType + ":" + x.taxSystem));

            // A key named twice gives no rows for that map rather than an error.
            Assert.Empty(scripts.taxSettingsCookingPlace(tax.Elements("taxSystemsByCookingPlaceType")));
        }

        [Fact]
        public void RestoreConfigTemplatesAreFilledForATerminal()
        {
            var config = XDocument.Parse(string.Format(configxml.text, "term-1", "emu-2", "agent-3")).Root;
            Assert.Equal("term-1", config.Element("terminalId").Value);
            Assert.Equal("emu-2", config.Element("cashRegisterEmulatorId").Value);
            Assert.Equal("agent-3", config.Element("agentId").Value);
            Assert.Equal("true", config.Element("terminalRegistered").Value);

            var full = XDocument.Parse(string.Format(configxml.textFULL, "term-1", "emu-2", "agent-3")).Root;
            Assert.Equal("agent-3", full.Element("agentId").Value);
            Assert.Equal("false", full.Element("terminalRegistered").Value);
        }
    }
}
