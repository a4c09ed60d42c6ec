// Stand-in for the scanner SDK: the status codes of scanner, database and matcher; 0 is success.
namespace Suprema
{
    public enum UFS_STATUS { OK = 0, CAPTURE_FAILED, NO_IMAGE, BUFFER_TOO_SMALL }

    public enum UFD_STATUS { OK = 0, CANNOT_OPEN, NO_DATA, NOT_FOUND }

    public enum UFM_STATUS { OK = 0 }
}
