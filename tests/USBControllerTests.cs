/*
 * Writes a System.ini and a register file into a fresh temporary folder, makes it the working
 * folder, and has USBController read them through RegisterFileTarget; the tests expect the port
 * counts it derives, or null when the target's controller is missing.
 */
using System.Collections.Generic;
using System.IO;
using Intel.GALDETRO.Services.USBController;
using Stubs;
using Xunit;

public class USBControllerTests
{
    // A device of the host's memory space, then the controller at 00:14.0.
    private static string Ini(string memSpace = "target", string deviceID = "A36D")
    {
        return "[Host]\nDeviceID=9D3A\nMemSpace=host\nBus=00\nDevice=16\nFunction=0\nBAR0=B0000000\n"
            + $"[XHCI]\nDeviceID={deviceID}\nMemSpace={memSpace}\nBus=00\nDevice=14\nFunction=0\nBAR0=A1100004\n";
    }

    // Capability length 0x80; 3 USB2 ports (the 2nd disabled), then 2 USB3 ports (the 5th disabled).
    private static USBControllerData GetData(string ini, string classDword = "0C033000")
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        // The stub reads System.ini from the working folder, and target.regs is opened by a
        // relative path, so both depend on this.
        Directory.SetCurrentDirectory(folder);
        File.WriteAllText("System.ini", ini);
        File.WriteAllText("target.regs", $"00:14.0+08={classDword}\n00:16.0+08=0C033000\nA1100000=01000080\n"
            + "A1108008=0301\nA1108028=0204\nA1100480=02A0\nA1100490=0080\nA11004B0=0203\nA11004C0=0080\n");
        return Factory<IUSBControllerInterface>.Create<USBController>(new RegisterFileTarget("target.regs")).GetData();
    }

    [Fact]
    public void GetDataCountsThePortsOfTheTargetsController()
    {
        // ClassID 3075 is 0x0C03, the upper half of the class dword 0C033000 at offset 08.
        Assert.Equal(new Dictionary<string, string>
        {
            ["ClassID"] = "3075",
            ["USB2PortsTotalNumber"] = "3",
            ["USB2EnabledPortsNumber"] = "2",
            ["USB3PortsTotalNumber"] = "2",
            ["USB3EnabledPortsNumber"] = "1",
        }, GetData(Ini()).ToDictionary());
    }

    [Fact]
    public void GetDataIsNullWithoutAnXhciControllerOfTheTarget()
    {
        // Each call changes one input: another class dword, the controller in the host's memory
        // space, then a DeviceID of A36D0.
        Assert.Null(GetData(Ini(), "01060100"));
        Assert.Null(GetData(Ini(memSpace: "host")));
        Assert.Null(GetData(Ini(deviceID: "A36D0")));
    }
}
