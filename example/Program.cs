// Does the host's part: the target from the register file that the argument names, System.ini from the working folder.
using System;
using System.Collections.Generic;
using Intel.GALDETRO.Services.USBController;
using Stubs;

// args[0] must name the register file; with no argument the indexing throws.
IUSBControllerInterface service = Factory<IUSBControllerInterface>.Create<USBController>(new RegisterFileTarget(args[0]));
USBControllerData data = service.GetData();
if (data == null)
    Console.WriteLine("The target has no USB controller.");
else
    foreach (KeyValuePair<string, string> entry in data.ToDictionary())
        Console.WriteLine($"{entry.Key} = {entry.Value}");
