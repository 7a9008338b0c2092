// Classes that Ui_GameInit.Start constructs and nothing else uses; they hold nothing.

class ADM
{
}

class BDS
{
}

class CSG
{
}

class DBL
{
}

class EXL
{
}

class FGO
{
}

class GOG
{
}

class HFL
{
}

class IBM
{
}

class JBT
{
}

class KIT
{
}

class LOL
{
}

class MO
{
}

class NB
{
}

class OBD
{
}

class PDG
{
}

class QSP
{
}

class RPG
{
}

class SML
{
}

class UBL
{
}
