/*
 * Keeps a raw native pointer to the host application services; the setter overwrites it and the
 * getter returns it without any null check.
 */
using CyroVia;

partial class RaldeDexApplicationServices : IHostApplicationServices
{
    unsafe private CHostApplicationServices* mpHostApplicationServices;

    unsafe public CHostApplicationServices* GetHostApplicationServices()
    {
        return mpHostApplicationServices;
    }

    unsafe public void SetHostApplicationServices(CHostApplicationServices* value)
    {
        mpHostApplicationServices = value;
    }
}
