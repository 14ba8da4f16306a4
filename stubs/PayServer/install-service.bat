#!/bin/sh
# Stand-in for the pay server's service install batch file: registers the PayServer service as Running
# in the folder that SERVICES_DIR names. The first jump names how it runs; the last is the visible one.
set -- goto quiet
mkdir -p "$SERVICES_DIR" && echo Running > "$SERVICES_DIR/PayServer"
echo "PayServer service installed ($2)"
exit 0
set -- goto progress
