: Stand-in for the scripts that the stand-in gateway, gateway.json, names: the client runs it after a
: connect as a local script and, downloaded into its RemoteScripts folder, as a remote one. A line
: starting with a colon is a label to cmd and does nothing in sh, which plays cmd here.
echo The stand-in gateway script ran: %1 $1
