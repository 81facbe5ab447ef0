PORT = 8080

install:
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends mono-fastcgi-server4 mono-mcs libmono-sqlite4.0-cil nginx-light sqlite3

build: web/Bin/OleDb.dll web/App_Data/dtt.db

web/Bin/OleDb.dll: stubs/OleDb.cs
	mkdir -p web/Bin
	mcs -target:library -out:$@ -r:System.Data -r:Mono.Data.Sqlite $<

web/App_Data/dtt.db:
	sqlite3 $@ < web/App_Data/schema.sql

test: build
	dotnet restore tests --source /opt/nuget/packages
	dotnet test tests --no-restore

start: build
	./serve.sh web $(PORT)

.PHONY: install build test start
