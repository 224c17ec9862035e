&LDGPNT
WINDCOMP={{ model.WindComponent }}
ALTVALUE={{ model.AltitudeValue }}
TEMPERATURE={{ model.Temperature }}
/
