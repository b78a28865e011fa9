namespace Intel.GALDETRO.Services.HostInterface
{
    // The host's access to the target; the program that loads a service hands its implementation in.
    public interface IHostInterface
    {
        // A dword of the PCI configuration space of bus:device.function at offset.
        uint ReadPciDword(byte bus, byte device, byte function, uint offset);

        // A dword of the target's memory at address.
        uint HTreadUint(ulong address);
    }
}
