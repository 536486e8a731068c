using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Kitchen;
using OrderCheck.Model;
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
    }
}
