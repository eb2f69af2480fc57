// The calling application: logs the user and message given on the command line.
DorreFen.DorreFen.Init();
var log = DorreFen.DorreFen.getDorreFen(typeof(Program));
log.Info(args[0], args[1]);
log.Error(args[0], args[1], new System.InvalidOperationException(args[1]));
