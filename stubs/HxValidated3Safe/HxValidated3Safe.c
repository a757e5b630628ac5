/* Stand-in for the dongle's native library HxValidated3Safe (a device that can't be had here).
   It answers as when no dongle is plugged in: 0 from each call, and no dongle ID written. */

int HxValidated3Safe(int nFeatureID)
{
    return 0;
}

int HxValidatedDateSafe(int nOverYear, int nOverMonth)
{
    return 0;
}

int HxGetHaspDogID(unsigned char *ptrHaspDogID)
{
    return 0;
}
